using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BGLib.Wand;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Data;
using Selbera.IO.BLE11x;
using Selbera.IO.BLECommon;
using Selbera.Tests;
using Xunit;

namespace Selbera.BLE11x.Tests
{
    /// <summary>
    /// 002 on the BLED112 dongle stand-in (stubs/BGLib), whose peripherals are the instrument simulator's
    /// instruments. One class: the tests set the process-wide device settings.
    /// </summary>
    public class BLE11xTests
    {
        /// <summary>
        /// Mac and Address hold the same six bytes, as text for BLEStation and as a number for
        /// BLEDCommSettings: "00:1A:2B:3C:4D:5E" is 0x001A2B3C4D5E, so a change to one must be made
        /// to the other too.
        /// </summary>
        private const string Mac = "00:1A:2B:3C:4D:5E";
        private const ulong Address = 0x001A2B3C4D5E;
        private const string Service = "0000fff0-0000-1000-8000-00805f9b34fb";
        private const string Notify = "0000fff1-0000-1000-8000-00805f9b34fb";
        private const string Write = "0000fff2-0000-1000-8000-00805f9b34fb";
        /// <summary>
        /// End-of-frame for commands and policies, matching the '\n' that ends the simulator's
        /// replies and that ReadLine waits for.
        /// </summary>
        private static readonly char[] Eof = { '\n' };

        [Fact]
        public void DiscoveryFindsTheConfiguredInstrument()
        {
            // The second peripheral's endpoint is a free port with no simulator behind it, so it
            // stands for an instrument that is switched off.
            using (InstrumentSimulator simulator = new InstrumentSimulator("hpc"))
            using (BledSetup bled = new BledSetup(
                Mac + " HPC-BLE 127.0.0.1:" + simulator.Port,
                "00:1A:2B:3C:4D:5F HPC-OFF 127.0.0.1:" + InstrumentSimulator.FreePort()))
            using (BLE11xDevice device = new BLE11xDevice(bled.Port, 256000, Parity.None, 8, StopBits.One))
            {
                device.StartDiscovery();
                // Gives the dongle time to hear advertisements before discovery stops; with a much
                // shorter wait the list may still be empty.
                Thread.Sleep(300);
                device.StopDiscovery();

                IList<BLEStation> stations = device.GetScanedStations();
                BLEStation station = stations.First(s => s.Mac == Mac);
                Assert.Equal("HPC-BLE", station.Name);
                Assert.Equal(MacType.Public, (MacType)station.MacType);
                // The other instrument is off: it does not advertise.
                Assert.DoesNotContain(stations, s => s.Name == "HPC-OFF");
            }
        }

        [Fact]
        public void ScanOfTheMainProgramKeepsTheStationsOfTheConfiguredVidAndPid()
        {
            using (InstrumentSimulator simulator = new InstrumentSimulator("hpc"))
            using (BledSetup bled = new BledSetup(Mac + " HPC-BLE 127.0.0.1:" + simulator.Port + " vid=2E19 pid=02F8"))
            using (BLE11xCommClient scanner = new BLE11xCommClient())
            {
                // Each call scans 50 ms; the main program calls it again until a station shows.
                List<BLEStation> found = new List<BLEStation>();
                // Up to 20 attempts, stopping at the first call that returns any station.
                for (int i = 0; i < 20 && found.Count == 0; i++)
                    found = scanner.FindStionList(bled.Port, new List<string> { "02F8" }, new List<string> { "2E19" });
                // Grouping by Mac lets a station reported more than once count as one, while a
                // second distinct station would fail Assert.Single.
                BLEStation station = Assert.Single(found.GroupBy(s => s.Mac)).First();
                Assert.Equal(Mac, station.Mac);
                Assert.Equal("2E19", station.Vid);
                Assert.Equal("02F8", station.Pid);

                // Pid 02F9 differs from the configured 02F8, so the filter must drop the only
                // station.
                Assert.Empty(scanner.FindStionList(bled.Port, new List<string> { "02F9" }, new List<string> { "2E19" }));

                // Find by name on the same dongle: the station, or null for a name nothing advertises.
                Assert.Equal(Mac, scanner.Find("HPC-BLE").Mac);
                // Find runs on a task with a 10 s limit, so a Find that never returns fails the
                // test instead of hanging it.
                Task<BLEStation> missing = Task.Run(() => scanner.Find("HPC-NONE"));
                Assert.True(missing.Wait(10000), "Find of a name nothing advertises did not return");
                Assert.Null(missing.Result);
            }
        }

        [Fact]
        public void ConnectEnumerateOpenNotifyAndDisconnect()
        {
            using (InstrumentSimulator simulator = new InstrumentSimulator("hpc", "echo=0", "serial=HPC-BLE-0042"))
            using (BledSetup bled = new BledSetup(Mac + " HPC-BLE 127.0.0.1:" + simulator.Port))
            using (BLE11xDevice device = new BLE11xDevice(bled.Port, 256000, Parity.None, 8, StopBits.One))
            {
                IHostBLEDevice host = device;
                ICommClient client = host.Connect(new BLEStation { Mac = Mac, MacType = MacType.Public },
                    new BLEDCommSettings(bled.Port, Address, Service, Notify, 0));
                Assert.NotNull(client);

                IList<BLEGattService> services = host.GetServices(client);
                // The order matters: services[1] below is taken to be the instrument's service,
                // which comes after the 0x1800 service.
                Assert.Equal(new[] { new Guid("00001800-0000-1000-8000-00805f9b34fb"), new Guid(Service) }, services.Select(s => s.Uuid));
                IList<BLEGattCharacteristic> characteristics = host.GetCharacteristics(client, services[1]);
                Assert.Equal(new[] { new Guid(Notify) }, characteristics.Select(c => c.Uuid));

                Assert.True(host.SetCurrentCharacteristic(client, new Guid(Notify), new Guid(Service)));
                Assert.True(host.OpenNotify(client, new Guid(Notify)));
                // Only Notify was enumerated for the service, so opening notifications on Write
                // must fail.
                Assert.False(host.OpenNotify(client, new Guid(Write)));
                // The pause and buffer clear drop anything that arrives once notifications are
                // open, so ReadLine sees only the reply to the IDN query.
                Thread.Sleep(200);
                client.ClearInBuffer();
                client.Write(Encoding.ASCII.GetBytes("DIAGnostic:IDN?\n"));
                Assert.Equal("HPC-BLE-0042\n", ReadLine(client));

                host.DisConnect(client);
                Assert.Null(host.GetServices(client));
            }
        }

        [Fact]
        public void ExecuteSendsAScpiQueryAndGetsTheInstrumentsReply()
        {
            string version = "HPC-MP V1.08 (over BLE, three notifications)";
            // The expected result is the whole version text, so Execute must assemble the full
            // reply from however many notifications carry it.
            using (InstrumentSimulator simulator = new InstrumentSimulator("hpc", "echo=0", "version=" + version))
            using (BledSetup bled = new BledSetup(Mac + " HPC-BLE 127.0.0.1:" + simulator.Port + " notify=" + Notify + " write=" + Write))
            using (ICommClient client = new BLE11xCommClient(new BLEDCommSettings(bled.Port, Address, Service, Notify, Write, 0)))
            {
                // The policy is 1000 ms request time-out, 100 ms receive idle time-out, one try,
                // and the frame ends at '\n'.
                iResult result = client.Execute(new iTextCommand("DIAGnostic:VERSion?", Eof, Encoding.ASCII), new iPolicy(1000, 100, 1, Eof));

                Assert.True(result.IsCorrect);
                Assert.Equal(version, result.GetResultString());
            }
        }

        [Fact]
        public void ExecuteEndsAtTheTimeOutsOfThePolicy()
        {
            using (InstrumentSimulator simulator = new InstrumentSimulator("hpc", "echo=0", "serial=HPC-BLE-0042"))
            using (BledSetup bled = new BledSetup(Mac + " HPC-BLE 127.0.0.1:" + simulator.Port))
            using (ICommClient client = new BLE11xCommClient(new BLEDCommSettings(bled.Port, Address, Service, Notify, 0)))
            {
                Assert.True(client.Connect());

                // No answer: each of the TryCount sends waits RequestTimeOut.
                Stopwatch watch = Stopwatch.StartNew();
                // Two tries of 300 ms each take at least 600 ms, and the 2500 ms upper bound
                // leaves slack for scheduling.
                iResult silent = client.Execute(new iTextCommand("DIAGnostic:NOTHing?", Eof, Encoding.ASCII), new iPolicy(300, 100, 2, Eof));
                Assert.False(silent.IsCorrect);
                Assert.Null(silent.Data);
                Assert.InRange(watch.ElapsedMilliseconds, 600, 2500);

                // A reply without the policy's end-of-frame is handed back once ReceiveIdleTimeOut passes.
                iResult unframed = client.Execute(new iTextCommand("DIAGnostic:IDN?", Eof, Encoding.ASCII), new iPolicy(1000, 150, 1, new[] { '\r' }));
                // The policy waits for '\r' but the reply ends in '\n', so the frame never
                // completes. The data comes back after 150 ms of idle and keeps its '\n'.
                Assert.Equal("HPC-BLE-0042\n", Encoding.ASCII.GetString(unframed.Data));
            }
        }

        /// <summary>
        /// Polls the client every 10 ms and appends whatever arrives, stopping at a trailing
        /// newline or after 2 s. On time-out it returns the partial text, so the failing assertion
        /// shows what did arrive.
        /// </summary>
        private static string ReadLine(ICommClient client)
        {
            StringBuilder line = new StringBuilder();
            Stopwatch watch = Stopwatch.StartNew();
            while (!line.ToString().EndsWith("\n") && watch.ElapsedMilliseconds < 2000)
            {
                byte[] data;
                if (client.Read(out data) > 0)
                    line.Append(Encoding.ASCII.GetString(data));
                Thread.Sleep(10);
            }
            return line.ToString();
        }
    }
}
