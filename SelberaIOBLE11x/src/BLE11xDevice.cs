/*
 * Drives a BLE11x adapter over a serial port through a BGLib.Wand Central and exposes scanning,
 * connecting, GATT lookup, notification and chunked writes as IHostBLEDevice. Discovery events
 * fill a shared station list that GetScanedStations hands out directly. Value-changed events reach
 * every connected BLE11xCommClient through one multicast delegate. A client can exchange data only
 * after a connect call and SetCurrentCharacteristic, which stores the write characteristic on the
 * client and enables notifications on the read one; ConnectAndOpenDefaultCharacteristic does both
 * steps in one call. Each synchronous method blocks on its async counterpart through
 * AsyncToSyncHelper with a fixed limit.
 */
using BGLib.Wand;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Data;
using Selbera.IO.BLECommon;

namespace Selbera.IO.BLE11x
{
    /// <summary>
    /// BLE11x的设备操作
    /// </summary>
    public class BLE11xDevice : IHostBLEDevice, IDisposable
    {
        /// <summary>
        /// Stays null when the CommSettings constructor gets anything but SerialPortCommSettings,
        /// and every device operation dereferences it.
        /// </summary>
        private Central _central = null;
        /// <summary>
        /// The connect methods add clients here. A client is removed only when
        /// ConnectAndOpenDefaultCharacteristicAsync fails to set its characteristic.
        /// </summary>
        private List<BLE11xCommClient> _connectedStations = new List<BLE11xCommClient>();
        /// <summary>
        /// Serializes SetCharacteristicValue so that the chunk sequences of two callers cannot
        /// interleave.
        /// </summary>
        private object _writerLok = new object();
        private object _discoveryLock = new object();
        /// <summary>
        /// Chunk size in bytes for SetCharacteristicValueAsync; the worked split is shown there.
        /// </summary>
        private const int Write_Capacity = 20;//当BLE是LE时，V1.07发布的是20, 1.08支持negociation，最大128.所以这里会影响是否成功接受数据
        private List<BLEStation> _scanedSlaveStations = new List<BLEStation>();
        /// <summary>
        /// Multicast delegate: each connect adds that client's OnDataRecved, so one invocation
        /// reaches all subscribed clients.
        /// </summary>
        private Action<Peripheral, GattCharacteristic, byte[]> _characteristicValueChanged;

        public BLE11xDevice(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            _central = new Central(portName, baudRate, parity, dataBits, stopBits);
            _central.CharacteristicValueChanged += OnDataRecved;
            _central.Discovered += OnSlaveDiscoverd;
        }

        public BLE11xDevice(CommSettings settings)
        {
            SerialPortCommSettings serialPortSetting = settings as SerialPortCommSettings;
            // Any other settings type leaves _central null and attaches no handlers.
            if (serialPortSetting != null)
            {
                _central = new Central(serialPortSetting.PortName, serialPortSetting.Baudrate, serialPortSetting.Parity,
                    serialPortSetting.DataBits, serialPortSetting.StopBits);
                _central.CharacteristicValueChanged += OnDataRecved;
                _central.Discovered += OnSlaveDiscoverd;
            }
        }

        /// <summary>
        /// Both constructors attach the two adapter handlers, but this setter does not, so events
        /// from a Central assigned here are not routed to OnDataRecved or OnSlaveDiscoverd.
        /// </summary>
        public Central Central { get => _central; set => _central = value; }

        public List<BLEStation> ScanedSlaveStations { get { return _scanedSlaveStations; } set { _scanedSlaveStations = value; } }

        internal Action<Peripheral, GattCharacteristic, byte[]> CharacteristicValueChanged { get { return _characteristicValueChanged; } set { _characteristicValueChanged = value; } }

        private void OnDataRecved(object sender, GattCharacteristicValueEventArgs e)
        {
            // Task.Run runs the subscribers on a thread-pool thread, so the adapter's event
            // thread does not wait for client handlers. Each client receives every value from
            // every peripheral and has to filter for its own.
            var handler = CharacteristicValueChanged;
            if (handler != null) Task.Run(() => handler(e.Peripheral, e.Characteristic, e.Value));
        }

        private void OnSlaveDiscoverd(object sender, DiscoveryEventArgs e)
        {
            // The lock orders concurrent discovery callbacks against each other while they test
            // and add to the shared list.
            lock (_discoveryLock)
            {
                // RSSI is narrowed to short. The 'as' cast yields a null Advertisement when the
                // event's collection is not a Dictionary<byte, byte[]>.
                BLEStation station = new BLEStation()
                {
                    Mac = e.MAC.ToString(),
                    MacType = e.MacType,
                    Name = e.Name,
                    RSSI = (short)e.RSSI,
                    Advertisement = e.Advertisements as Dictionary<byte, byte[]>
                };

                // Contains relies on BLEStation equality, so whether repeated advertisements from
                // one peripheral add duplicates depends on how that type defines Equals.
                if (!_scanedSlaveStations.Contains(station))
                {
                    _scanedSlaveStations.Add(station);
                }
            }
        }

        #region IHostBLEDevice接口实现

        public void StartDiscovery()
        {
            // Blocks on StartDiscoveryAsync through AsyncToSyncHelper with a limit of 3000; the
            // other synchronous wrappers follow the same pattern with their own limits.
            AsyncToSyncHelper.AsyncToSync(StartDiscoveryAsync, 3000);
        }

        public async Task StartDiscoveryAsync()
        {
            // Each scan starts from an empty list, so stations from the previous scan disappear.
            // Callers holding the list from GetScanedStations see it cleared.
            _scanedSlaveStations.Clear();
            await _central.StartDiscoveryAsync(DiscoverMode.Observation, null);
        }

        public void StopDiscovery()
        {
            AsyncToSyncHelper.AsyncToSync(StopDiscoveryAsync, 3000);
        }

        public async Task StopDiscoveryAsync()
        {
            await _central.StopDiscoveryAsync();
        }

        public IList<BLEStation> GetScanedStations()
        {
            // Returns the live list rather than a copy, so it keeps growing while discovery runs.
            return _scanedSlaveStations;
        }

        public ICommClient Connect(BLEStation station, BLECommSettings settings)
        {
            ICommClient cilent = AsyncToSyncHelper.AsyncToSync(ConnectAsync, station, settings, 3000);
            return cilent;
        }

        public async Task<ICommClient> ConnectAsync(BLEStation station, BLECommSettings settings)
        {
            // A null station, an empty Mac or null settings yields null without touching the
            // adapter.
            if (station != null && !string.IsNullOrEmpty(station.Mac) && settings != null)
            {
                MAC mac = new MAC(station.Mac);
                // Numeric enum cast: station.MacType must share its underlying values with
                // BGLib.Wand.MacType.
                Peripheral handle = await _central.ConnectAsync(mac, (BGLib.Wand.MacType)station.MacType);
                if (handle != null)
                {
                    BLE11xCommClient commClient = new BLE11xCommClient(handle, this);
                    if (commClient != null)
                    {
                        commClient.SetCommSettings(settings);
                        // The client is subscribed before any characteristic is chosen, so
                        // SetCurrentCharacteristic must still run before it can write.
                        CharacteristicValueChanged += commClient.OnDataRecved;
                        _connectedStations.Add(commClient);
                    }
                    return commClient;
                }
            }
            return null;
        }

        public ICommClient ConnectAndOpenDefaultCharacteristic(BLEStation station, BLECommSettings settings)
        {
            // Uses 15000 because the async path chains a connect, a service lookup, two
            // characteristic lookups and the notify configuration.
            ICommClient cilent = AsyncToSyncHelper.AsyncToSync(ConnectAndOpenDefaultCharacteristicAsync,
                station, settings, 15000);
            return cilent;
        }

        public async Task<ICommClient> ConnectAndOpenDefaultCharacteristicAsync(BLEStation station, BLECommSettings settings)
        {
            if (station != null && settings != null)
            {
                bool isValid = Guid.TryParse(settings.CharacteristicUuid, out Guid characteristicUuid);
                // The single & runs all three TryParse calls, so every out Guid is assigned, and
                // isValid ends true only if all three strings parse. For example, a malformed
                // ServiceUuid makes it false even when the other two parse.
                isValid = Guid.TryParse(settings.ServiceUuid, out Guid serviceUuid) & isValid;
                isValid = Guid.TryParse(settings.WriteCharacteristicUuid, out Guid writeCharacteristicUuid) & isValid;

                if (isValid)
                {
                    MAC mac = new MAC(station.Mac);
                    Peripheral handle = await _central.ConnectAsync(mac, (BGLib.Wand.MacType)station.MacType);
                    if (handle != null)
                    {
                        BLE11xCommClient commClient = new BLE11xCommClient(handle, this);
                        if (commClient != null)
                        {
                            commClient.SetCommSettings(settings);
                            CharacteristicValueChanged += commClient.OnDataRecved;
                            _connectedStations.Add(commClient);
                            // If the service or characteristic is not found, the connection is
                            // closed and no client is returned.
                            if (!await SetCurrentCharacteristicAsync(commClient, characteristicUuid, serviceUuid, writeCharacteristicUuid))
                            {
                                // Undoes the subscription and the list entry before dropping the
                                // link, so the discarded client no longer receives values.
                                CharacteristicValueChanged -= commClient.OnDataRecved;
                                _connectedStations.Remove(commClient);
                                await _central.DisconnectAsync(handle);
                                return null;
                            }
                        }
                        return commClient;
                    }
                }
            }
            return null;
        }

        public void DisConnect(ICommClient client)
        {
            AsyncToSyncHelper.AsyncToSync(DisConnectAsync, client, 3000);
        }

        public async Task DisConnectAsync(ICommClient client)
        {
            BLE11xCommClient bleCilent = client as BLE11xCommClient;
            // Clients of any other type are ignored without error.
            if (bleCilent != null)
            {
                Peripheral peripheral = bleCilent.DeviceHandle;
                await _central.DisconnectAsync(peripheral);
            }
        }

        public IList<BLEGattService> GetServices(ICommClient comm)
        {
            return AsyncToSyncHelper.AsyncToSync(GetServicesAsync, comm, 3000);
        }

        public async Task<IList<BLEGattService>> GetServicesAsync(ICommClient comm)
        {
            // Returns an empty list, never null, when comm is not a BLE11xCommClient or the
            // adapter returns no services.
            List<BLEGattService> serviceList = new List<BLEGattService>();
            BLE11xCommClient bleClient = comm as BLE11xCommClient;
            if (bleClient != null)
            {
                var services = await _central.GetServicesAsync(bleClient.DeviceHandle);
                if (services == null)
                {
                    return serviceList;
                }

                foreach (var ser in services)
                {
                    // Only the UUID is carried over. GetCharacteristicsAsync later looks the
                    // GattService up again by this UUID.
                    serviceList.Add(new BLEGattService() { Uuid = ser.UUID });
                }
                return serviceList;
            }
            return serviceList;
        }

        internal GattService GetServiceForUuid(ICommClient comm, Guid serviceUuid)
        {
            return AsyncToSyncHelper.AsyncToSync(GetServiceForUuidAsync, comm, serviceUuid, 3000);
        }

        internal async Task<GattService> GetServiceForUuidAsync(ICommClient comm, Guid serviceUuid)
        {
            BLE11xCommClient bleClient = comm as BLE11xCommClient;
            if (bleClient != null)
            {
                var services = await _central.GetServicesAsync(bleClient.DeviceHandle);

                // Takes the first service with a matching UUID, or null when none matches.
                var service = services.FirstOrDefault(s => s.UUID.Equals(serviceUuid));

                return service;
            }
            return null;
        }

        public IList<BLEGattCharacteristic> GetCharacteristics(ICommClient comm, BLEGattService service)
        {
            return AsyncToSyncHelper.AsyncToSync(GetCharacteristicsAsync, comm, service, 3000);
        }

        public async Task<IList<BLEGattCharacteristic>> GetCharacteristicsAsync(ICommClient comm, BLEGattService service)
        {
            List<BLEGattCharacteristic> characterList = new List<BLEGattCharacteristic>();
            // Re-queries the peripheral's services to turn the UUID-only BLEGattService back into
            // a GattService, because the Central needs that type.
            var gattserv = await GetServiceForUuidAsync(comm, service.Uuid);
            if (gattserv == null)
            {
                return characterList;
            }
            var characters = await _central.GetCharacteristicsAsync(gattserv);

            if (characters == null)
            {
                return characterList;
            }

            foreach (var ch in characters)
            {
                characterList.Add(new BLEGattCharacteristic() { Uuid = ch.UUID });
            }
            return characterList;
        }

        internal GattCharacteristic GetCharacteristicsForUuid(GattService service, Guid characteristicUuid)
        {
            return AsyncToSyncHelper.AsyncToSync(GetCharacteristicsForUuidAsync, service, characteristicUuid, 3000);
        }

        internal async Task<GattCharacteristic> GetCharacteristicsForUuidAsync(GattService service, Guid characteristicUuid)
        {
            var chs = await _central.GetCharacteristicsAsync(service);
            // Takes the first matching characteristic, or null. SetCurrentCharacteristicAsync
            // calls this twice: once for the notify UUID and once for the write UUID.
            var ch = chs.FirstOrDefault(c => c.UUID.Equals(characteristicUuid));
            return ch;
        }

        public bool SetCurrentCharacteristic(ICommClient comm, Guid characteristicUuid, Guid serviceUuid, Guid writeCharacteristicUuid)
        {
            // The limit of 5000 covers a service lookup, two characteristic lookups and the notify
            // configuration.
            return AsyncToSyncHelper.AsyncToSync(SetCurrentCharacteristicAsync,
                comm, characteristicUuid, serviceUuid, writeCharacteristicUuid, 5000);
        }

        public async Task<bool> SetCurrentCharacteristicAsync(ICommClient comm, Guid characteristicUuid, Guid serviceUuid, Guid writeCharacteristicUuid)
        {

            BLE11xCommClient bleClient = comm as BLE11xCommClient;
            if (bleClient != null)
            {
                // Characteristic holds the write characteristic stored below. This shortcut
                // therefore fires only when the requested notify UUID equals the current write
                // UUID, as with the three-argument interface overloads that pass the same Guid
                // twice.
                if (bleClient.Characteristic != null && bleClient.Characteristic.UUID.Equals(characteristicUuid)) return true;
                var service = await GetServiceForUuidAsync(comm, serviceUuid);
                if (service == null)
                {
                    return false;
                }

                var character = await GetCharacteristicsForUuidAsync(service, characteristicUuid);
                var writeCharacter = await GetCharacteristicsForUuidAsync(service, writeCharacteristicUuid);
                // Both characteristics must exist. If either is missing, nothing is stored and
                // false is returned, which makes ConnectAndOpenDefaultCharacteristicAsync
                // disconnect.
                if (character != null && writeCharacter != null)
                {
                    // Writes go to writeCharacter while notifications are enabled on character;
                    // the two may be the same characteristic.
                    bleClient.Characteristic = writeCharacter;
                    // The bool from OpenNotifyAsync is not checked. It is true here because comm
                    // is already known to be a BLE11xCommClient.
                    await OpenNotifyAsync(comm, character);
                    return true;
                }
            }
            return false;
        }

        internal bool OpenNotify(ICommClient comm, GattCharacteristic characteristic)
        {
            return AsyncToSyncHelper.AsyncToSync(OpenNotifyAsync, comm, characteristic, 3000);
        }

        internal async Task<bool> OpenNotifyAsync(ICommClient comm, GattCharacteristic characteristic)
        {
            BLE11xCommClient bleComm = comm as BLE11xCommClient;
            if (bleComm != null)
            {
                // Enables Notify on the given characteristic, which need not be the client's
                // stored write characteristic.
                await _central.ConfigAsync(characteristic, GattCharacteristicSettings.Notify);
                return true;
            }
            return false;
        }

        public async Task<bool> OpenNotifyAsync(ICommClient comm, Guid characteristicUuid)
        {
            BLE11xCommClient bleComm = comm as BLE11xCommClient;
            // Compares against the stored write characteristic set by
            // SetCurrentCharacteristicAsync, so that call must have run first. On a match,
            // notifications are enabled on that same characteristic.
            if (bleComm != null && bleComm.Characteristic.UUID.Equals(characteristicUuid))
            {
                await _central.ConfigAsync(bleComm.Characteristic, GattCharacteristicSettings.Notify);
                return true;
            }
            return false;
        }

        public bool OpenNotify(ICommClient comm, Guid characteristicUuid)
        {
            return AsyncToSyncHelper.AsyncToSync(OpenNotifyAsync, comm, characteristicUuid, 3000);
        }

        internal void SetCharacteristicValue(GattCharacteristic characteristic,byte[] data, GattCharacteristicWriteType type)
        {
            lock (_writerLok)
            {
                // The lock is held while AsyncToSyncHelper waits, so a second writer blocks until
                // the first writer's call returns.
                AsyncToSyncHelper.AsyncToSync(SetCharacteristicValueAsync, characteristic, data, type, 3000);
            }
        }

        private async Task SetCharacteristicValueAsync(GattCharacteristic characteristic, byte[] data, GattCharacteristicWriteType type)
        {
            // Splits data into full Write_Capacity chunks followed by one remainder. For example,
            // 45 bytes gives count 2 and length 5, so writes of 20, 20 and 5 bytes. 40 bytes gives
            // two writes and no tail, and an empty array gives no write at all.
            int count = data.Length / Write_Capacity;
            int length = data.Length % Write_Capacity;

            for (int i = 0; i < count; i++)
            {
                byte[] large = new byte[Write_Capacity];
                Array.Copy(data, i * Write_Capacity, large, 0, Write_Capacity);
                // Each chunk is awaited before the next one starts, which keeps the bytes in order
                // on the characteristic.
                await _central.WriteAsync(characteristic, large, type);
            }
            if (length > 0)
            {
                byte[] small = new byte[length];
                Array.Copy(data, count * Write_Capacity, small, 0, length);
                await _central.WriteAsync(characteristic, small, type);
            }
        }

        bool IHostBLEDevice.SetCurrentCharacteristic(ICommClient comm, Guid characteristicUuid, Guid serviceUuid)
        {
            // The characteristic UUID is passed twice, so the same characteristic serves both
            // notifications and writes.
            return AsyncToSyncHelper.AsyncToSync(SetCurrentCharacteristicAsync, comm, characteristicUuid, serviceUuid, characteristicUuid, 5000);
        }

        Task<bool> IHostBLEDevice.SetCurrentCharacteristicAsync(ICommClient comm, Guid characteristicUuid, Guid serviceUuid)
        {
            return SetCurrentCharacteristicAsync(comm, characteristicUuid, serviceUuid, characteristicUuid);
        }

        #endregion IHostBLEDevice接口实现

        public void Dispose()
        {
            // Any exception from disposing the Central is swallowed, including the
            // NullReferenceException raised when _central was never created.
            try
            {
                _central.Dispose();
            }
            catch
            {
            }
        }
    }
}
