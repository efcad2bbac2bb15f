/*
 * Runs the installer executable under mono as a child process and checks its exit code and the
 * files written through the PATH and environment it is given. xUnit creates a new instance per
 * test, so each test gets its own temporary root holding the device list, the driver status file
 * and the log. Dispose deletes the root recursively. Run puts stubs/bin first on PATH so that
 * pnputil.exe resolves there, and points the three environment variables into the root.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace USBDriverAutoInstaller.Tests
{
    /// <summary>
    /// Runs USBDriverAutoInstaller.exe as the installer does, under Mono, with the pnputil.exe stand-in of
    /// stubs/bin and the USB instruments configured for the simulator. Under Mono MainModule.FileName is mono's
    /// own path, so the INF is not found beside it and Program takes the USBDriverAuto fallback.
    /// </summary>
    public class AutoInstallTests : IDisposable
    {
        const string HPC = "11801 760";   // 0x2E19 0x02F8, decimal as the callers pass it
        /// <summary>
        /// A fresh Guid per instance keeps the tests' files apart.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "usbdrv" + Guid.NewGuid().ToString("N"));
        readonly string devices;
        readonly string drivers;
        readonly string log;
        /// <summary>
        /// The INF sits beside the test binaries; the default and six-argument tests expect pnputil
        /// to be called with this exact path.
        /// </summary>
        readonly string package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelveriaUSBDeviceV3.inf");

        public AutoInstallTests()
        {
            Directory.CreateDirectory(root);
            devices = Path.Combine(root, "usb-devices.txt");
            drivers = Path.Combine(root, "usb-drivers.txt");
            log = Path.Combine(root, "stubs.log");
            // The device list writes VID and PID in lowercase hex, the same form the driver status
            // assertions look for.
            File.WriteAllText(devices, "2e19 02f8 usb-1 127.0.0.1:5025 Telveria HPC\n");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        int Run(string args)
        {
            var psi = new ProcessStartInfo("mono", Quote(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "USBDriverAutoInstaller.exe")) + " " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            // ':' is the Unix PATH separator; prepending makes stubs/bin win over any other
            // pnputil.exe.
            psi.EnvironmentVariables["PATH"] = Path.Combine(RepoRoot(), "stubs", "bin") + ":" + psi.EnvironmentVariables["PATH"];
            psi.EnvironmentVariables["SELBERA_USB_DEVICES"] = devices;
            psi.EnvironmentVariables["SELBERA_USB_DRIVERS"] = drivers;
            psi.EnvironmentVariables["STUB_LOG"] = log;
            using (var p = Process.Start(psi))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot block
                // the child. If it has not exited within 60 s, reading ExitCode throws.
                p.StandardOutput.ReadToEnd();
                p.WaitForExit(60000);
                return p.ExitCode;
            }
        }

        static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "bin")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        static string Quote(string s) { return "\"" + s + "\""; }

        [Fact]
        public void Instrument_without_driver_is_installed_and_started()
        {
            Assert.Equal(0, Run(HPC + " " + Quote(package) + " true"));

            Assert.Contains("pnputil.exe -i -a " + package, File.ReadAllText(log));
            Assert.Contains("2e19 02f8 installed", File.ReadAllText(drivers));
        }

        [Fact]
        public void Instrument_that_does_not_start_after_install_fails()
        {
            // The status file starts as nostart for this VID/PID, so installation goes ahead but
            // the device is not reported as started.
            File.WriteAllText(drivers, "2e19 02f8 nostart\n");

            Assert.Equal(3, Run(HPC + " " + Quote(package) + " true"));   // DeviceNotStarted

            // The status file must show that the install was still recorded even though the run
            // failed.
            Assert.Contains("installed", File.ReadAllText(drivers));
        }

        // -1 as an exit status reads 255 here.
        [Theory]
        [InlineData("11801 760 pkg")]            // three arguments
        [InlineData("x2E19 760 pkg true")]       // VID not a decimal number
        public void Wrong_arguments_return_minus_one(string args)
        {
            Assert.Equal(255, Run(args));
        }

        [Fact]
        public void Package_folder_without_inf_fails_before_pnputil()
        {
            // The root holds no INF, and no log file appearing shows that pnputil was never run.
            Assert.Equal(1, Run(HPC + " " + Quote(root) + " true"));   // DriverPackageNotFound

            Assert.False(File.Exists(log));
        }

        [Fact]
        public void Six_arguments_take_the_user_overload()
        {
            // With six arguments, a folder is passed instead of the INF path, and the log shows
            // that the INF inside it was installed.
            Assert.Equal(0, Run(HPC + " " + Quote(AppDomain.CurrentDomain.BaseDirectory) + " admin secret false"));

            Assert.Contains("pnputil.exe -i -a " + package, File.ReadAllText(log));
        }
    }
}
