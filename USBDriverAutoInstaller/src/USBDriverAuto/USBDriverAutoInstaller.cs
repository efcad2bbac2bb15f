using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using Selbera.Drivers.DriverInstaller;

namespace USBDriverAuto
{
    /// <summary>Outcome of USBDriverAutoInstaller.USBDriverAutoInstall; the program returns it as its exit code.</summary>
    public enum USBDriverAutoInstallResult
    {
        Success = 0,
        /// <summary>The driver package path holds no .inf file.</summary>
        DriverPackageNotFound = 1,
        /// <summary>Neither SetupAPI nor pnputil installed the package.</summary>
        InstallFailed = 2,
        /// <summary>The driver is installed, but the device did not start.</summary>
        DeviceNotStarted = 3
    }

    /// <summary>
    /// Installs a driver package for the device vid/pid: through SetupAPI (newdev.dll) unless the command line
    /// is required or the install runs as another user, else (and when SetupAPI is missing or fails) through
    /// pnputil. Success is the device reporting Started afterwards.
    /// </summary>
    public static class USBDriverAutoInstaller
    {
        const uint INSTALLFLAG_FORCE = 0x00000001;

        [DllImport("newdev.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool UpdateDriverForPlugAndPlayDevices(IntPtr hwndParent, string hardwareId, string fullInfPath, uint installFlags, out bool rebootRequired);

        public static USBDriverAutoInstallResult USBDriverAutoInstall(int vid, int pid, string driverPath, bool mustUseCmdLine)
        {
            return USBDriverAutoInstall(vid, pid, driverPath, null, null, mustUseCmdLine);
        }

        public static USBDriverAutoInstallResult USBDriverAutoInstall(int vid, int pid, string driverPath, string userName, string password, bool mustUseCmdLine)
        {
            // The package is an .inf file or a folder holding one.
            string inf = driverPath;
            if (Directory.Exists(driverPath))
            {
                string[] infs = Directory.GetFiles(driverPath, "*.inf");
                inf = infs.Length > 0 ? infs[0] : null;
            }
            if (inf == null || !File.Exists(inf))
            {
                return USBDriverAutoInstallResult.DriverPackageNotFound;
            }
            inf = Path.GetFullPath(inf);
            bool installed = false;
            if (!mustUseCmdLine && string.IsNullOrEmpty(userName))
            {
                installed = InstallBySetupApi(vid, pid, inf);
            }
            if (!installed)
            {
                installed = InstallByPnputil(inf, userName, password);
            }
            if (!installed)
            {
                return USBDriverAutoInstallResult.InstallFailed;
            }
            return USBDriverInstaller.GetDeviceStatus((ushort)vid, (ushort)pid) == USBDeviceStatus.Started ? USBDriverAutoInstallResult.Success : USBDriverAutoInstallResult.DeviceNotStarted;
        }

        static bool InstallBySetupApi(int vid, int pid, string inf)
        {
            try
            {
                bool reboot;
                return UpdateDriverForPlugAndPlayDevices(IntPtr.Zero, string.Format("USB\\VID_{0:X4}&PID_{1:X4}", vid, pid), inf, INSTALLFLAG_FORCE, out reboot);
            }
            catch (DllNotFoundException)
            {
                // No SetupAPI (not Windows): the command line remains.
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        static bool InstallByPnputil(string inf, string userName, string password)
        {
            // A 32-bit process on 64-bit Windows reaches the real System32 through Sysnative. Where the system
            // folder is unknown (Mono gives ""), "pnputil.exe" is looked up on PATH.
            string systemDirectory = Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Sysnative")
                : Environment.SystemDirectory;
            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(systemDirectory, "pnputil.exe");
            process.StartInfo.Arguments = "-i -a \"" + inf + "\"";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            if (!string.IsNullOrEmpty(userName))
            {
                process.StartInfo.UserName = userName;
                SecureString securePassword = new SecureString();
                foreach (char c in password ?? string.Empty)
                {
                    securePassword.AppendChar(c);
                }
                process.StartInfo.Password = securePassword;
            }
            try
            {
                process.Start();
                process.WaitForExit();
                return process.ExitCode == 0;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return false;
            }
            finally
            {
                process.Dispose();
            }
        }
    }
}
