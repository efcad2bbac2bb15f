using System;
using System.IO;
using ZigBeeDemo;
using Selbera.Tests;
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
        private readonly InstrumentSimulator simulator;

        public SerialTests()
        {
            simulator = InstrumentSimulator.OnPty(port, "wmd", "mode=serial", "channel=11");
        }

        public void Dispose()
        {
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
                // The search may set a port again while the one it tried is still open.
                wmd.SetPortName(port);
                Assert.True(wmd.FindCOM());
                Assert.Contains("WMD Serial V1.0", wmd.GetMasterVersion());
                Assert.True(wmd.UpdateMaster());
            }
        }
    }
}
