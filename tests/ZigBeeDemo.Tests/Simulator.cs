using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace ZigBeeDemo.Tests
{
    /// <summary>
    /// The instrument simulator (stubs/devices/simulator.py) playing the wireless receiver with its logging
    /// gauges (family "wmdlog") on a free loopback port, listed for the Selbera.HID stand-in through the
    /// SELBERA_HID_DEVICES file. Ended when the tests of the collection are done.
    /// </summary>
    public sealed class Simulator : IDisposable
    {
        private readonly Process process;
        private readonly string devicesFile = Path.Combine(Path.GetTempPath(), "zb-hid-" + Guid.NewGuid().ToString("N") + ".txt");

        public Simulator()
        {
            string script = Path.Combine(RepositoryRoot(), "stubs", "devices", "simulator.py");
            ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("\"{0}\" --family wmdlog --tcp 0 --option gauges=2 --option join_delay=0.2 --option logged=20 --option log_interval=5 --option pressure=101.3", script));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            string ready = process.StandardOutput.ReadLine();
            if (ready == null || !ready.StartsWith("READY "))
                throw new InvalidOperationException("The simulator did not start: " + ready);
            Port = int.Parse(ready.Substring(6));
            File.WriteAllText(devicesFile, "127.0.0.1:" + Port + "\n");
            Environment.SetEnvironmentVariable("SELBERA_HID_DEVICES", devicesFile);
        }

        public int Port { get; private set; }

        public static string RepositoryRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "stubs", "devices", "simulator.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SELBERA_HID_DEVICES", null);
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit(2000);
            process.Dispose();
            File.Delete(devicesFile);
        }
    }

    [CollectionDefinition("Wireless receiver")]
    public class SimulatorCollection : ICollectionFixture<Simulator>
    {
    }
}
