using System;
using System.IO;

namespace UpdateWMDToHID.Tests
{
    /// <summary>
    /// Runs stubs/devices/simulator.py (through Selbera.Tests' InstrumentSimulator) with the family wmd (the wireless
    /// receiver) on a free loopback port or on a pseudo-terminal linked at a /dev/ttyUSB path, and ends it on Dispose.
    /// </summary>
    sealed class Simulator : IDisposable
    {
        readonly Selbera.Tests.InstrumentSimulator simulator;

        public string Endpoint { get; private set; }

        Simulator(Selbera.Tests.InstrumentSimulator simulator, string endpoint)
        {
            this.simulator = simulator;
            Endpoint = endpoint;
        }

        /// <summary>The HID receiver on TCP; Endpoint is "127.0.0.1:port".</summary>
        public static Simulator Tcp(params string[] options)
        {
            var simulator = new Selbera.Tests.InstrumentSimulator("wmd", options);
            return new Simulator(simulator, "127.0.0.1:" + simulator.Port);
        }

        /// <summary>The serial receiver on a pseudo-terminal linked at a free /dev/ttyUSB9n; Endpoint is that path.</summary>
        public static Simulator Pty(params string[] options)
        {
            for (int n = 90; n < 100; n++)
            {
                string path = "/dev/ttyUSB" + n;
                if (!File.Exists(path))
                    return new Simulator(Selbera.Tests.InstrumentSimulator.OnPty(path, "wmd", options), path);
            }
            throw new InvalidOperationException("no free /dev/ttyUSB9n");
        }

        public void Dispose()
        {
            simulator.Dispose();
            // A killed simulator leaves its /dev link behind.
            if (Endpoint.StartsWith("/dev/"))
                File.Delete(Endpoint);
        }
    }
}
