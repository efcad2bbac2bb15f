// Stand-in for the wireless receivers on the USB bus (the HID devices themselves, which are not rebuilt here):
// it lists and opens the receivers that the instrument simulator (stubs/devices/, family "wmd") plays. The
// settings file named by the environment variable SELBERA_HID_DEVICES (stubs/env.sh sets it) holds one simulator
// endpoint a line, "127.0.0.1:<port>"; '#' starts a comment. Enumeration asks each endpoint for the USB
// descriptor it shows now ("USB:DESCRIPTOR?" -> "HID,<vid hex>,<pid hex>,<manufacturer>,<product>,<serial>",
// or "DISK,<volume label>" while the receiver is a bootloader drive, then it is not a HID device); an endpoint
// that does not answer is not on the bus. An open device is a TCP connection to the endpoint carrying the
// report data: each output report is 64 bytes (the data, zero padded), each input report is what has arrived,
// at most 64 bytes, zero padded to 64. Formats: stubs/devices/README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Selbera.HID
{
    internal static class SimulatedHidDevices
    {
        internal const int ReportLength = 64;
        private const string PathPrefix = "simulator://";
        private const int TimeoutMilliseconds = 300;

        public static List<HidDeviceAttributes> Enumerate()
        {
            List<HidDeviceAttributes> devices = new List<HidDeviceAttributes>();
            string file = Environment.GetEnvironmentVariable("SELBERA_HID_DEVICES");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return devices;
            foreach (string raw in File.ReadAllLines(file))
            {
                string endpoint = raw.Split('#')[0].Trim();
                if (endpoint.Length == 0)
                    continue;
                string[] fields = Descriptor(endpoint).Split(',');
                if (fields.Length < 6 || fields[0] != "HID")
                    continue;
                devices.Add(new HidDeviceAttributes
                {
                    Vid = int.Parse(fields[1], NumberStyles.HexNumber),
                    Pid = int.Parse(fields[2], NumberStyles.HexNumber),
                    Manufacturer = fields[3],
                    SerialNumber = fields[5],
                    DevicePath = PathPrefix + endpoint
                });
            }
            return devices;
        }

        public static bool IsSimulated(string devicePath)
        {
            return devicePath != null && devicePath.StartsWith(PathPrefix);
        }

        public static IHidChannel Open(string devicePath)
        {
            return new SimulatedChannel(Connect(devicePath.Substring(PathPrefix.Length)));
        }

        private static TcpClient Connect(string endpoint)
        {
            int colon = endpoint.LastIndexOf(':');
            TcpClient client = new TcpClient();
            IAsyncResult connecting = client.BeginConnect(endpoint.Substring(0, colon), int.Parse(endpoint.Substring(colon + 1)), null, null);
            if (!connecting.AsyncWaitHandle.WaitOne(TimeoutMilliseconds) || !client.Connected)
            {
                client.Close();
                throw new IOException(string.Format("HID device {0} not found", endpoint));
            }
            client.EndConnect(connecting);
            client.NoDelay = true;
            return client;
        }

        /// <summary>The descriptor line the simulator shows, or "" when it does not answer.</summary>
        private static string Descriptor(string endpoint)
        {
            try
            {
                using (TcpClient client = Connect(endpoint))
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = TimeoutMilliseconds;
                    byte[] request = Encoding.ASCII.GetBytes("USB:DESCRIPTOR?\0");
                    stream.Write(request, 0, request.Length);
                    MemoryStream reply = new MemoryStream();
                    int b;
                    while ((b = stream.ReadByte()) > 0)
                    {
                        reply.WriteByte((byte)b);
                    }
                    return Encoding.ASCII.GetString(reply.ToArray());
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private class SimulatedChannel : IHidChannel
        {
            private TcpClient client;

            public SimulatedChannel(TcpClient client)
            {
                this.client = client;
            }

            public bool IsOpen
            {
                get { return client != null; }
            }

            public void Write(byte[] data)
            {
                for (int offset = 0; offset < data.Length; offset += ReportLength)
                {
                    byte[] report = new byte[ReportLength];
                    Array.Copy(data, offset, report, 0, Math.Min(ReportLength, data.Length - offset));
                    client.GetStream().Write(report, 0, report.Length);
                }
            }

            public byte[] ReadReport()
            {
                Socket socket = client.Client;
                int available = socket.Available;
                if (available == 0)
                {
                    // Readable with nothing to read: the simulator has gone, as an unplugged receiver.
                    if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
                        Dispose();
                    return null;
                }
                byte[] report = new byte[ReportLength];
                socket.Receive(report, Math.Min(available, ReportLength), SocketFlags.None);
                return report;
            }

            public void Dispose()
            {
                if (client == null) return;
                client.Close();
                client = null;
            }
        }
    }
}
