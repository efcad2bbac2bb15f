using System;
using System.IO;
using Selbera.Tests;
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
        private readonly InstrumentSimulator simulator;
        private readonly string devicesFile = Path.Combine(Path.GetTempPath(), "zb-hid-" + Guid.NewGuid().ToString("N") + ".txt");

        public Simulator()
        {
            simulator = new InstrumentSimulator("wmdlog", "gauges=2", "join_delay=0.2", "logged=20", "log_interval=5", "pressure=101.3");
            File.WriteAllText(devicesFile, "127.0.0.1:" + simulator.Port + "\n");
            Environment.SetEnvironmentVariable("SELBERA_HID_DEVICES", devicesFile);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SELBERA_HID_DEVICES", null);
            simulator.Dispose();
            File.Delete(devicesFile);
        }
    }

    [CollectionDefinition("Wireless receiver")]
    public class SimulatorCollection : ICollectionFixture<Simulator>
    {
    }
}
