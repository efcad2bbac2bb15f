// Stand-in for BGLib.Wand's Central (Bluegiga BLED112 dongle library, not served by any registry): the BLE central
// role on the dongle at a serial port: discovery, connections, GATT discovery, notifications and writes. Only the
// members 002 calls. The dongle and its peripherals are the stand-in of SDK/V4/Dongle.cs: the dongle is the one
// the USB settings list at that port ($SELBERA_USB_DEVICES), the peripherals are the instrument simulator's
// instruments ($SELBERA_BLE_DEVICES). Events are raised on the dongle's threads.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using BGLib.SDK.V4;
using BGLib.SDK.V4.Connection;

namespace BGLib.Wand
{
    public class Central : IDisposable
    {
        private readonly Dongle _dongle;
        private readonly ConcurrentDictionary<byte, Peripheral> _peripherals = new ConcurrentDictionary<byte, Peripheral>();

        /// <summary>
        /// Opens the dongle at the serial port; an IOException when no dongle is at that port.
        /// </summary>
        public Central(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            _dongle = new Dongle(portName);
            MessageHub = new MessageHub(_dongle);
            _dongle.Advertised += entry => Dongle.Raise(Discovered, this,
                new DiscoveryEventArgs(entry.Mac, MacType.Public, Dongle.Rssi, Dongle.Advertisement(entry)));
            _dongle.Notified += (link, characteristic, value) => Dongle.Raise(CharacteristicValueChanged, this,
                new GattCharacteristicValueEventArgs(PeripheralOf(link), characteristic, value));
            _dongle.LinkLost += link =>
            {
                Peripheral peripheral = PeripheralOf(link);
                _peripherals.TryRemove(link.Connection, out _);
                Dongle.Raise(ConnectionLost, this, new PeripheralEventArgs(peripheral));
            };
        }

        public MessageHub MessageHub { get; private set; }

        /// <summary>The connected peripherals by connection handle.</summary>
        public IDictionary<byte, Peripheral> Peripherals
        {
            get { return _peripherals; }
        }

        public event EventHandler<DiscoveryEventArgs> Discovered;
        /// <summary>A connection ended without DisconnectAsync (the peripheral went away).</summary>
        public event EventHandler<PeripheralEventArgs> ConnectionLost;
        public event EventHandler<GattCharacteristicValueEventArgs> CharacteristicValueChanged;

        /// <summary>
        /// Starts discovering; each advertisement received raises Discovered. parameters: the scan parameters
        /// (null: the dongle's).
        /// </summary>
        public Task StartDiscoveryAsync(DiscoverMode mode, object parameters)
        {
            _dongle.StartScan();
            return Task.FromResult(true);
        }

        public Task StopDiscoveryAsync()
        {
            _dongle.StopScan();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Connects to the device; the task ends when the connection is made (not while the device is out of
        /// range).
        /// </summary>
        public async Task<Peripheral> ConnectAsync(MAC mac, MacType macType)
        {
            TaskCompletionSource<byte> connected = new TaskCompletionSource<byte>();
            EventHandler<StatusEventArgs> onStatus = (s, e) =>
            {
                if (new MAC(e.Address) == mac && (MacType)e.AddressType == macType)
                    connected.TrySetResult(e.Connection);
            };
            MessageHub.Connection.Status += onStatus;
            try
            {
                await MessageHub.GAP.ConnectDirectAsync(mac.ToArray(), (BGLib.SDK.V4.GAP.AddressType)macType, 32, 48, 256, 0);
                byte connection = await connected.Task;
                Peripheral peripheral = new Peripheral(connection, mac, macType);
                _peripherals[connection] = peripheral;
                return peripheral;
            }
            finally
            {
                MessageHub.Connection.Status -= onStatus;
            }
        }

        public Task DisconnectAsync(Peripheral peripheral)
        {
            _dongle.Disconnect(peripheral.Connection);
            _peripherals.TryRemove(peripheral.Connection, out _);
            return Task.FromResult(true);
        }

        /// <summary>The peripheral's primary services.</summary>
        public Task<IList<GattService>> GetServicesAsync(Peripheral peripheral)
        {
            IList<GattService> services = _dongle.GetLink(peripheral.Connection).Services.ToList();
            return Task.FromResult(services);
        }

        public Task<IList<GattCharacteristic>> GetCharacteristicsAsync(GattService service)
        {
            _dongle.GetLink(service.Connection);
            IList<GattCharacteristic> characteristics = service.Characteristics.ToList();
            return Task.FromResult(characteristics);
        }

        /// <summary>
        /// Writes the characteristic's client configuration (Notify: notifications on).
        /// </summary>
        public Task ConfigAsync(GattCharacteristic characteristic, GattCharacteristicSettings settings)
        {
            _dongle.Configure(characteristic, settings);
            return Task.FromResult(true);
        }

        public Task WriteAsync(GattCharacteristic characteristic, byte[] value, GattCharacteristicWriteType type)
        {
            _dongle.Write(characteristic, value);
            return Task.FromResult(true);
        }

        public void Dispose()
        {
            _dongle.Dispose();
            _peripherals.Clear();
        }

        private Peripheral PeripheralOf(Dongle.Link link)
        {
            Peripheral peripheral;
            return _peripherals.TryGetValue(link.Connection, out peripheral)
                ? peripheral : new Peripheral(link.Connection, link.Entry.Mac, MacType.Public);
        }
    }
}
