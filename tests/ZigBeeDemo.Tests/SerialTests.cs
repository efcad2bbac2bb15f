using System;
using System.Diagnostics;
using System.IO;
using ZigBeeDemo;
using Xunit;

namespace ZigBeeDemo.Tests
{
    /// <summary>
    /// The serial-mode receiver (WMDSerial: find the port, read the master's type and version, switch it to its
    /// firmware drive) against the simulated receiver on a pseudo-terminal.
    /// </summary>
    public class SerialTests : IDisposable
    {
        private readonly string port = Path.Combine(Path.GetTempPath(), "ttyWMD" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly Process simulator;

        public SerialTests()
        {
            string script = Path.Combine(Simulator.RepositoryRoot(), "stubs", "devices", "simulator.py");
            ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("\"{0}\" --family wmd --pty \"{1}\" --option mode=serial --option channel=11", script, port));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            simulator = Process.Start(info);
            string ready = simulator.StandardOutput.ReadLine();
            Assert.StartsWith("READY ", ready);
        }

        public void Dispose()
        {
            if (!simulator.HasExited)
                simulator.Kill();
            simulator.WaitForExit(2000);
            simulator.Dispose();
            if (File.Exists(port))
                File.Delete(port);
        }

        [Fact]
        public void FindsTheSerialMasterReadsItsVersionAndSwitchesItToUpdate()
        {
            using (WMDSerial wmd = new WMDSerial())
            {
                wmd.SetPortName(port);
                Assert.True(wmd.FindCOM());
                Assert.Contains("WMD Serial V1.0", wmd.GetMasterVersion());
                Assert.True(wmd.UpdateMaster());
            }
        }
    }
}
