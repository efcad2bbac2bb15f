using System;
using System.Diagnostics;
using System.IO;

namespace UpdateWMDToHID.Tests
{
    /// <summary>
    /// Runs stubs/devices/simulator.py with the family wmd (the wireless receiver) on a free loopback port or on a
    /// pseudo-terminal linked at a /dev/ttyUSB path, and ends it on Dispose.
    /// </summary>
    sealed class Simulator : IDisposable
    {
        readonly Process process;

        public string Endpoint { get; private set; }

        Simulator(string transport, string[] options)
        {
            string script = Path.Combine(RepositoryRoot(), "stubs", "devices", "simulator.py");
            string args = string.Format("\"{0}\" --family wmd {1}", script, transport);
            foreach (string option in options)
                args += string.Format(" --option \"{0}\"", option);
            var psi = new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardOutput = true };
            process = Process.Start(psi);
            string ready = process.StandardOutput.ReadLine();
            if (ready == null || !ready.StartsWith("READY "))
                throw new InvalidOperationException("simulator did not start: " + ready);
            Endpoint = ready.Substring(6);
        }

        /// <summary>The HID receiver on TCP; Endpoint is "127.0.0.1:port".</summary>
        public static Simulator Tcp(params string[] options)
        {
            var simulator = new Simulator("--tcp 0", options);
            simulator.Endpoint = "127.0.0.1:" + simulator.Endpoint;
            return simulator;
        }

        /// <summary>The serial receiver on a pseudo-terminal linked at a free /dev/ttyUSB9n; Endpoint is that path.</summary>
        public static Simulator Pty(params string[] options)
        {
            for (int n = 90; n < 100; n++)
            {
                string path = "/dev/ttyUSB" + n;
                if (!File.Exists(path))
                    return new Simulator("--pty " + path, options);
            }
            throw new InvalidOperationException("no free /dev/ttyUSB9n");
        }

        static string RepositoryRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "stubs", "devices", "simulator.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit(5000);
            }
            process.Dispose();
            // A killed simulator leaves its /dev link behind.
            if (Endpoint.StartsWith("/dev/"))
                File.Delete(Endpoint);
        }
    }
}
