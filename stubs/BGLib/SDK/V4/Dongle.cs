// Stand-in for the Bluegiga BLED112 USB dongle and the BLE peripherals in its range (the devices are not rebuilt
// here); BGLib's classes (Central, MessageHub) talk to it instead of to a serial port.
// - The dongle is plugged in when the USB settings file that Selbera.IO.USB's stand-in reads ($SELBERA_USB_DEVICES,
//   "<vid hex> <pid hex> <location> <endpoint> [friendly name]") lists a device 2458:0001 whose friendly name ends
//   in "(<port>)", e.g. "2458 0001 usb-2 - BLED112 (COM7)": opening any other port fails as a missing port does.
// - The peripherals are the instrument simulator's instruments (stubs/devices/), one a line in the file named by
//   $SELBERA_BLE_DEVICES: "<mac> <name> <endpoint 127.0.0.1:port> [service=<uuid>] [notify=<uuid>] [write=<uuid>]
//   [vid=<hex> pid=<hex>]"; '#' starts a comment. A peripheral advertises while its endpoint accepts connections
//   and it is not connected. A connection is a TCP connection to the endpoint: a GATT write to the write
//   characteristic goes to the instrument as it is, and what the instrument sends comes back as notifications
//   of the notify characteristic (at most 20 bytes each, one a connection interval).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BGLib.Wand;
using Selbera.IO.USB;

namespace BGLib.SDK.V4
{
    internal sealed class Dongle : IDisposable
    {
        internal const int VendorId = 0x2458;
        internal const int ProductId = 0x0001;
        /// <summary>The ATT_MTU of a BLE 4.0 link (23) less the 3-byte header: what one notification carries.</summary>
        internal const int AttValueLength = 20;
        private const int AdvertisingIntervalMs = 100;
        /// <summary>The signal strength every advertisement is received with (dBm).</summary>
        internal const sbyte Rssi = -60;
        private static readonly Guid GenericAccessService = Uuid16(0x1800);
        private static readonly Guid DeviceNameCharacteristic = Uuid16(0x2A00);
        private static readonly Guid DefaultService = Uuid16(0xFFF0);
        private static readonly Guid DefaultNotifyCharacteristic = Uuid16(0xFFF1);

        private readonly List<PeripheralEntry> _peripherals;
        private readonly Dictionary<byte, Link> _links = new Dictionary<byte, Link>();
        private readonly object _lock = new object();
        private Thread _scanner;
        private volatile bool _scanning;
        private bool _disposed;

        internal event Action<PeripheralEntry> Advertised;
        internal event Action<Link> Connected;
        internal event Action<Link> LinkLost;
        internal event Action<Link, GattCharacteristic, byte[]> Notified;

        internal Dongle(string portName)
        {
            if (!IsPluggedIn(portName))
                throw new IOException(string.Format("The port '{0}' does not exist.", portName));
            _peripherals = ReadPeripherals();
        }

        #region discovery

        internal void StartScan()
        {
            lock (_lock)
            {
                if (_disposed)
                    throw new ObjectDisposedException("Central");
                if (_scanning)
                    return;
                _scanning = true;
                _scanner = new Thread(Scan) { IsBackground = true, Name = "BLED112 scan" };
                _scanner.Start();
            }
        }

        /// <summary>
        /// Ends discovery; no advertisement is reported once it returns.
        /// </summary>
        internal void StopScan()
        {
            _scanning = false;
            Thread scanner = _scanner;
            if (scanner != null && scanner != Thread.CurrentThread)
                scanner.Join();
        }

        private void Scan()
        {
            while (_scanning)
            {
                foreach (PeripheralEntry entry in _peripherals)
                {
                    if (!_scanning)
                        return;
                    bool connected;
                    lock (_lock)
                        connected = _links.Values.Any(l => l.Entry == entry);
                    if (!connected && IsOn(entry))
                        Raise(Advertised, entry);
                }
                Thread.Sleep(AdvertisingIntervalMs);
            }
        }

        /// <summary>
        /// The AD structures the peripheral advertises: flags, its local name, and its service (128-bit, least
        /// significant byte first) or, with a vid, the manufacturer data in its place (vid, pid, version 1, the
        /// address); both do not fit into the 31 bytes of an advertisement.
        /// </summary>
        internal static Dictionary<byte, byte[]> Advertisement(PeripheralEntry entry)
        {
            Dictionary<byte, byte[]> ad = new Dictionary<byte, byte[]>();
            ad[0x01] = new byte[] { 0x06 };
            ad[0x09] = Encoding.ASCII.GetBytes(entry.Name);
            if (!entry.Vid.HasValue)
                ad[0x07] = LittleEndian(entry.Service);
            else
            {
                List<byte> manufacturer = new List<byte>();
                manufacturer.AddRange(BitConverter.GetBytes((ushort)entry.Vid.Value));
                manufacturer.AddRange(BitConverter.GetBytes((ushort)entry.Pid.GetValueOrDefault()));
                manufacturer.Add(1);
                manufacturer.AddRange(entry.Mac.ToArray().Reverse());
                ad[0xFF] = manufacturer.ToArray();
            }
            return ad;
        }

        #endregion

        #region connections

        /// <summary>
        /// Connects to the configured peripheral with this address when its endpoint accepts a connection, and
        /// reports it through Connected; otherwise nothing is reported.
        /// </summary>
        internal void BeginConnect(byte[] address, GAP.AddressType addressType, ushort connIntervalMin)
        {
            MAC mac = new MAC(address);
            Task.Run(() =>
            {
                PeripheralEntry entry = _peripherals.FirstOrDefault(p => p.Mac == mac);
                if (entry == null || addressType != GAP.AddressType.Public)
                    return;
                TcpClient tcp = new TcpClient();
                try
                {
                    tcp.Connect(entry.Host, entry.Port);
                }
                catch (SocketException)
                {
                    tcp.Close();
                    return;
                }
                Link link;
                lock (_lock)
                {
                    if (_disposed)
                    {
                        tcp.Close();
                        return;
                    }
                    byte handle = 0;
                    while (_links.ContainsKey(handle))
                        handle++;
                    link = new Link(handle, entry, tcp, TimeSpan.FromMilliseconds(connIntervalMin * 1.25));
                    _links[handle] = link;
                }
                new Thread(() => Receive(link)) { IsBackground = true, Name = "BLED112 connection " + link.Connection }.Start();
                Raise(Connected, link);
            });
        }

        internal Link GetLink(byte connection)
        {
            lock (_lock)
            {
                if (_disposed)
                    throw new ObjectDisposedException("Central");
                Link link;
                if (!_links.TryGetValue(connection, out link))
                    throw new InvalidOperationException("no connection " + connection);
                return link;
            }
        }

        internal void Disconnect(byte connection)
        {
            Link link;
            lock (_lock)
            {
                if (!_links.TryGetValue(connection, out link))
                    return;
                _links.Remove(connection);
            }
            link.Close();
        }

        /// <summary>
        /// Writes the characteristic's client configuration. Once notifications are on, the peripheral notifies
        /// the characteristic's current value.
        /// </summary>
        internal void Configure(GattCharacteristic characteristic, GattCharacteristicSettings settings)
        {
            Link link = GetLink(characteristic.Service.Connection);
            characteristic.Settings = settings;
            byte[] value = characteristic.Value;
            if (settings != GattCharacteristicSettings.None && value != null && value.Length > 0)
                Notify(link, characteristic, value);
        }

        /// <summary>
        /// A write to the write characteristic goes to the instrument; the other characteristics refuse writes.
        /// </summary>
        internal void Write(GattCharacteristic characteristic, byte[] value)
        {
            Link link = GetLink(characteristic.Service.Connection);
            if (characteristic != link.Write)
                throw new InvalidOperationException("write not permitted on " + characteristic.UUID);
            link.Stream.Write(value, 0, value.Length);
        }

        private void Receive(Link link)
        {
            byte[] buffer = new byte[4096];
            while (true)
            {
                int n;
                try
                {
                    n = link.Stream.Read(buffer, 0, buffer.Length);
                }
                catch (IOException)
                {
                    n = 0;
                }
                catch (ObjectDisposedException)
                {
                    n = 0;
                }
                if (n <= 0)
                    break;
                for (int offset = 0; offset < n; offset += AttValueLength)
                {
                    byte[] value = new byte[Math.Min(AttValueLength, n - offset)];
                    Array.Copy(buffer, offset, value, 0, value.Length);
                    link.Data.Value = value;
                    if (link.Data.Settings != GattCharacteristicSettings.None)
                        Notify(link, link.Data, value);
                }
            }
            bool lost;
            lock (_lock)
            {
                lost = !link.Closed && _links.Remove(link.Connection);
            }
            if (lost)
            {
                link.Close();
                Raise(LinkLost, link);
            }
        }

        /// <summary>
        /// One notification a connection event: it leaves no earlier than one connection interval after the
        /// link's previous one.
        /// </summary>
        private void Notify(Link link, GattCharacteristic characteristic, byte[] value)
        {
            lock (link.NotifyLock)
            {
                TimeSpan wait = link.LastNotification + link.Interval - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
                link.LastNotification = DateTime.UtcNow;
                if (!link.Closed)
                    Raise(Notified, link, characteristic, (byte[])value.Clone());
            }
        }

        #endregion

        public void Dispose()
        {
            List<Link> links;
            lock (_lock)
            {
                _disposed = true;
                links = _links.Values.ToList();
                _links.Clear();
            }
            StopScan();
            foreach (Link link in links)
                link.Close();
        }

        #region settings

        private static bool IsPluggedIn(string portName)
        {
            List<DeviceProperties> dongles = new List<DeviceProperties>();
            if (string.IsNullOrEmpty(portName) || !USBDevice.Find(VendorId, ProductId, ref dongles))
                return false;
            return dongles.Any(d => d.FriendlyName.TrimEnd().EndsWith("(" + portName + ")", StringComparison.OrdinalIgnoreCase));
        }

        private static List<PeripheralEntry> ReadPeripherals()
        {
            List<PeripheralEntry> peripherals = new List<PeripheralEntry>();
            string file = Environment.GetEnvironmentVariable("SELBERA_BLE_DEVICES");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return peripherals;
            foreach (string raw in File.ReadAllLines(file))
            {
                string[] fields = raw.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 3)
                    continue;
                Dictionary<string, string> options = fields.Skip(3).Select(f => f.Split(new[] { '=' }, 2))
                    .Where(kv => kv.Length == 2).ToDictionary(kv => kv[0].ToLowerInvariant(), kv => kv[1]);
                string value;
                int colon = fields[2].LastIndexOf(':');
                PeripheralEntry entry = new PeripheralEntry
                {
                    Mac = new MAC(fields[0]),
                    Name = fields[1],
                    Host = fields[2].Substring(0, colon),
                    Port = int.Parse(fields[2].Substring(colon + 1), CultureInfo.InvariantCulture),
                    Service = options.TryGetValue("service", out value) ? new Guid(value) : DefaultService,
                    Notify = options.TryGetValue("notify", out value) ? new Guid(value) : DefaultNotifyCharacteristic,
                };
                entry.Write = options.TryGetValue("write", out value) ? new Guid(value) : entry.Notify;
                if (options.TryGetValue("vid", out value))
                    entry.Vid = ParseHex(value);
                if (options.TryGetValue("pid", out value))
                    entry.Pid = ParseHex(value);
                peripherals.Add(entry);
            }
            return peripherals;
        }

        private static int ParseHex(string text)
        {
            return int.Parse(text.Replace("0x", ""), NumberStyles.HexNumber);
        }

        private static bool IsOn(PeripheralEntry entry)
        {
            using (TcpClient probe = new TcpClient())
            {
                try
                {
                    return probe.ConnectAsync(entry.Host, entry.Port).Wait(200) && probe.Connected;
                }
                catch (AggregateException)
                {
                    return false;
                }
            }
        }

        #endregion

        #region helpers

        internal static Guid Uuid16(ushort uuid)
        {
            return new Guid(string.Format("0000{0:x4}-0000-1000-8000-00805f9b34fb", uuid));
        }

        private static byte[] LittleEndian(Guid uuid)
        {
            string hex = uuid.ToString("N");
            byte[] bytes = new byte[16];
            for (int i = 0; i < 16; i++)
                bytes[15 - i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            return bytes;
        }

        /// <summary>
        /// Raises an event on the dongle's thread. A handler's exception is written to the trace and does not end
        /// the dongle's thread.
        /// </summary>
        internal static void Raise<T>(EventHandler<T> handler, object sender, T e)
        {
            if (handler == null)
                return;
            try
            {
                handler(sender, e);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("BGLib stand-in: an event handler threw: " + ex);
            }
        }

        private static void Raise(Delegate handler, params object[] args)
        {
            if (handler == null)
                return;
            try
            {
                handler.DynamicInvoke(args);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("BGLib stand-in: an event handler threw: " + ex);
            }
        }

        #endregion

        internal sealed class PeripheralEntry
        {
            public MAC Mac;
            public string Name;
            public string Host;
            public int Port;
            public Guid Service;
            public Guid Notify;
            public Guid Write;
            public int? Vid;
            public int? Pid;
        }

        /// <summary>
        /// A connection: the TCP connection to the instrument and the peripheral's GATT table (Generic Access
        /// with the device name, and the data service with its notify and write characteristics, whose values
        /// start as the device name).
        /// </summary>
        internal sealed class Link
        {
            public Link(byte connection, PeripheralEntry entry, TcpClient tcp, TimeSpan interval)
            {
                Connection = connection;
                Entry = entry;
                Tcp = tcp;
                Stream = tcp.GetStream();
                Interval = interval;
                byte[] name = Encoding.ASCII.GetBytes(entry.Name).Take(AttValueLength).ToArray();
                GattService access = new GattService(connection, GenericAccessService);
                access.Characteristics.Add(new GattCharacteristic(access, DeviceNameCharacteristic, name));
                GattService data = new GattService(connection, entry.Service);
                Data = new GattCharacteristic(data, entry.Notify, name);
                data.Characteristics.Add(Data);
                Write = Data;
                if (entry.Write != entry.Notify)
                {
                    Write = new GattCharacteristic(data, entry.Write, null);
                    data.Characteristics.Add(Write);
                }
                Services = new List<GattService> { access, data };
            }

            public byte Connection { get; private set; }
            public PeripheralEntry Entry { get; private set; }
            public TcpClient Tcp { get; private set; }
            public NetworkStream Stream { get; private set; }
            public TimeSpan Interval { get; private set; }
            public List<GattService> Services { get; private set; }
            /// <summary>The characteristic that notifies what the instrument sends.</summary>
            public GattCharacteristic Data { get; private set; }
            /// <summary>The characteristic whose writes go to the instrument.</summary>
            public GattCharacteristic Write { get; private set; }
            public object NotifyLock = new object();
            public DateTime LastNotification = DateTime.MinValue;
            public volatile bool Closed;

            public void Close()
            {
                Closed = true;
                Tcp.Close();
            }
        }
    }
}
