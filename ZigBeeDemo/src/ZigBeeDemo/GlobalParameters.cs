/*
 * Static settings and file-system locations shared across the application, plus a helper that runs
 * an external tool. The data, log and documents directory getters create their folder whenever it
 * is missing, so callers can write into the returned path directly. Every path is rebuilt on each
 * access from the current environment and startup folder. Only IsUploadThreadRunning holds mutable
 * state.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace ZigBeeDemo
{
    public class GlobalParameters
    {
        public static bool IsUploadThreadRunning = false;
        public static string SoftwareAppType
        {
            get
            {
                // Reads from a Profile.ini one folder above the startup directory, not from
                // ProfileFilePath.
                string type = iProfile.GetValue("SoftwareAppType", "Type", string.Format("{0}\\..\\Profile.ini", System.Windows.Forms.Application.StartupPath));
                return type;
            }
        }
        public static string AssemblyTitle
        {
            get
            {
                // Falls back to the assembly file name without extension when there is no title
                // attribute or its title is empty.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public static System.Version AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public static string SoftwareApplicationDataDirectoryPath
        {
            get
            {
                // Lives under the user's roaming application data folder. ProfileFilePath,
                // OriDataFilePath and ErrorLogDirectoryPath are built on it, so reading any of
                // them also makes sure this folder exists.
                string dir = string.Format("{0}\\Telveria\\Telveria Land", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }

        public static string ProfileFilePath
        {
            get
            {
                return string.Format("{0}\\Profile.ini", SoftwareApplicationDataDirectoryPath);
            }
        }

        public static string OriDataFilePath
        {
            get
            {
                return string.Format("{0}\\data.text", SoftwareApplicationDataDirectoryPath);
            }
        }

        public static string ErrorLogDirectoryPath
        {
            get
            {
                string dir = string.Format("{0}\\Logs", GlobalParameters.SoftwareApplicationDataDirectoryPath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }

        public static string SoftwareMyDocumentsDirectoryPath
        {
            get
            {
                // Built from the user's Documents folder (SpecialFolder.Personal) plus fixed
                // subfolders, created on demand.
                string dir = string.Format("{0}\\Telveria\\Telveria Land Wireless\\Documents", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }

        public static string SoftwareUpdateProfileFilePath
        {
            get
            {
                return string.Format("{0}\\Version", System.Windows.Forms.Application.StartupPath);
            }
        }

        public static string ExcelToPDFToolsFile
        {
            get
            {
                return string.Format("{0}\\Tools\\ExcelToPDF.exe", System.Windows.Forms.Application.StartupPath);
            }
        }

        public static string Office2007PDFAndXPSComponent
        {
            get
            {
                return string.Format("{0}\\Tools\\SaveAsPDFandXPS.exe", Application.StartupPath);
            }
        }

        public static int FixFIPS()
        {
            // Runs an external tool with the argument FIPS and blocks until it exits. It returns
            // the tool's exit code, or -1 when starting or waiting throws. The executable path is
            // the startup path with the text LandWireless replaced by UAC.exe, so it resolves only
            // when the startup folder name contains that text.
            int exitCode = -1;
            Process process = new Process();
            try
            {
                process.StartInfo = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath.Replace("LandWireless","UAC.exe"), "FIPS ");
                process.Start();
                process.WaitForExit();
                exitCode = process.ExitCode;
            }
            catch (Exception)
            {
                exitCode = -1;
            }
            return exitCode;
        }
    }
}
