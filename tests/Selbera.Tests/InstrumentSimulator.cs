using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Selbera.Tests
{
    /// <summary>
    /// Starts stubs/devices/simulator.py for one instrument family on a free loopback port and stops it
    /// when disposed.
    /// </summary>
    public sealed class InstrumentSimulator : IDisposable
    {
        private readonly Process _process;
        private readonly string _ptyLink;

        public InstrumentSimulator(string family, params string[] options)
            : this(null, family, options)
        {
        }

        /// <summary>
        /// The simulator serving the serial side at the pty link ptyLink instead of TCP.
        /// </summary>
        public static InstrumentSimulator OnPty(string ptyLink, string family, params string[] options)
        {
            return new InstrumentSimulator(ptyLink, family, options);
        }

        private InstrumentSimulator(string ptyLink, string family, string[] options)
        {
            _ptyLink = ptyLink;
            string script = FindScript();
            string arguments = "\"" + script + "\" --family " + family + (ptyLink == null ? " --tcp 0" : " --pty \"" + ptyLink + "\"");
            foreach (string option in options)
                arguments += " --option \"" + option + "\"";
            _process = Process.Start(new ProcessStartInfo("python3", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = false,
            });
            string ready = _process.StandardOutput.ReadLine();
            if (ready == null || !ready.StartsWith("READY "))
            {
                Dispose();
                throw new InvalidOperationException("simulator did not start: " + ready);
            }
            if (ptyLink == null)
                Port = int.Parse(ready.Substring(6));
        }

        public IPAddress Address
        {
            get { return IPAddress.Loopback; }
        }

        public int Port { get; private set; }

        /// <summary>A loopback port that nothing listens on (for a second endpoint a test needs).</summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Reads until done says so, for at most 5 s; gives the last value read.</summary>
        public static T WaitFor<T>(Func<T> read, Func<T, bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            T value = read();
            while (!done(value) && watch.ElapsedMilliseconds < 5000)
            {
                System.Threading.Thread.Sleep(20);
                value = read();
            }
            return value;
        }

        private static string FindScript()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null)
            {
                string candidate = Path.Combine(dir.FullName, "stubs", "devices", "simulator.py");
                if (File.Exists(candidate))
                    return candidate;
                dir = dir.Parent;
            }
            throw new FileNotFoundException("stubs/devices/simulator.py");
        }

        public void Dispose()
        {
            try
            {
                if (!_process.HasExited)
                {
                    _process.Kill();
                    _process.WaitForExit(2000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            _process.Dispose();
            if (_ptyLink != null)
                File.Delete(_ptyLink);   // a killed simulator leaves its link, which a later pty could take
        }
    }
}
