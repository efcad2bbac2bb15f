/*
 * Holds the settings each transport is built from. CommSettings carries what every transport
 * shares: the encoding iResult decodes replies with, and the buffer sizes and read and write
 * timeouts behind CommClient's properties. Each subclass adds the endpoint of one transport.
 * CommClient.Create chooses socket, serial or USB by the object's concrete type, not its values,
 * and the BLE classes are not matched there. DefaultDeviceCommSettings stands apart, outside the
 * CommSettings hierarchy.
 */
using System;
using System.IO.Ports;
using System.Net;
using System.Text;

namespace Selbera.Comm.Core
{
    public class CommSettings
    {
        /// <summary>
        /// Subclass constructors run this first, so every settings object starts with ASCII, buffer
        /// sizes of 4096 and timeouts of 1000.
        /// </summary>
        public CommSettings()
        {
            Encoding = Encoding.ASCII;
            ReadBufferSize = 4096;
            WriteBufferSize = 4096;
            ReadTimeout = 1000;
            WriteTimeout = 1000;
        }

        /// <summary>
        /// GetResultString falls back to ASCII when this is null.
        /// </summary>
        public Encoding Encoding { get; set; }
        public int ReadBufferSize { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteBufferSize { get; set; }
        public int WriteTimeout { get; set; }
    }

    /// <summary>
    /// TCP (connection-oriented) or UDP endpoint of a device.
    /// </summary>
    public class SocketCommSettings : CommSettings
    {
        /// <summary>
        /// SocketConnectTimeout starts at three seconds. The other values are kept exactly as
        /// passed, with no check on address or port.
        /// </summary>
        public SocketCommSettings(IPAddress ipAddress, int port, bool isConnectionOriented)
        {
            IPAddress = ipAddress;
            Port = port;
            IsConnectionOriented = isConnectionOriented;
            SocketConnectTimeout = TimeSpan.FromSeconds(3);
        }

        public IPAddress IPAddress { get; set; }
        public int Port { get; set; }
        public bool IsConnectionOriented { get; set; }
        /// <summary>How long a connect may take.</summary>
        public TimeSpan SocketConnectTimeout { get; set; }
    }

    public class SerialPortCommSettings : CommSettings
    {
        /// <summary>
        /// Values are stored without checks. StopBits and Parity are the System.IO.Ports
        /// enumerations that a serial port is configured with.
        /// </summary>
        public SerialPortCommSettings(string portName, int baudrate, int dataBits, StopBits stopBits, Parity parity)
        {
            PortName = portName;
            Baudrate = baudrate;
            DataBits = dataBits;
            StopBits = stopBits;
            Parity = parity;
        }

        public string PortName { get; set; }
        public int Baudrate { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Parity Parity { get; set; }
    }

    /// <summary>
    /// A device on USB, by vid, pid and port location.
    /// </summary>
    public class USBCommSettings : CommSettings
    {
        /// <summary>
        /// Vid and pid are kept as numbers. Location may be any string, null included, since
        /// nothing is checked here.
        /// </summary>
        public USBCommSettings(ushort vid, ushort pid, string location)
        {
            Vid = vid;
            Pid = pid;
            Location = location;
        }

        public ushort Vid { get; set; }
        public ushort Pid { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// The serial line a device family uses by default. The three flags are kept as given (every caller
    /// passes them; what they switched is not visible in the code).
    /// </summary>
    public class DefaultDeviceCommSettings
    {
        /// <summary>
        /// Unlike the classes above, this one does not derive from CommSettings and has private
        /// setters. Its values are fixed once built, and it cannot be passed to CommClient.Create.
        /// </summary>
        public DefaultDeviceCommSettings(bool flag1, bool flag2, bool flag3, int baudrate, int dataBits, StopBits stopBits, Parity parity)
        {
            Flag1 = flag1;
            Flag2 = flag2;
            Flag3 = flag3;
            Baudrate = baudrate;
            DataBits = dataBits;
            StopBits = stopBits;
            Parity = parity;
        }

        public bool Flag1 { get; private set; }
        public bool Flag2 { get; private set; }
        public bool Flag3 { get; private set; }
        public int Baudrate { get; private set; }
        public int DataBits { get; private set; }
        public StopBits StopBits { get; private set; }
        public Parity Parity { get; private set; }
    }

    /// <summary>
    /// A Bluetooth LE device by address and GATT UUIDs.
    /// </summary>
    public class BLECommSettings : CommSettings
    {
        /// <summary>
        /// Passes the one characteristic UUID as both the read and the write characteristic.
        /// </summary>
        public BLECommSettings(ulong address, string serviceUuid, string characteristicUuid, int advVersion)
            : this(address, serviceUuid, characteristicUuid, characteristicUuid, advVersion)
        {
        }

        public BLECommSettings(ulong address, string serviceUuid, string characteristicUuid, string writeCharacteristicUuid, int advVersion)
        {
            Address = address;
            ServiceUuid = serviceUuid;
            CharacteristicUuid = characteristicUuid;
            WriteCharacteristicUuid = writeCharacteristicUuid;
            AdvVersion = advVersion;
        }

        public ulong Address { get; set; }
        public string ServiceUuid { get; set; }
        public string CharacteristicUuid { get; set; }
        public string WriteCharacteristicUuid { get; set; }
        public int AdvVersion { get; set; }
    }

    /// <summary>
    /// A Bluetooth LE device reached through a BLED dongle on a serial port.
    /// </summary>
    public class BLEDCommSettings : BLECommSettings
    {
        /// <summary>
        /// SerialPort names the dongle's port, and the BLE values go to the base unchanged.
        /// </summary>
        public BLEDCommSettings(string serialPort, ulong address, string serviceUuid, string characteristicUuid, int advVersion)
            : base(address, serviceUuid, characteristicUuid, advVersion)
        {
            SerialPort = serialPort;
        }

        public BLEDCommSettings(string serialPort, ulong address, string serviceUuid, string characteristicUuid, string writeCharacteristicUuid, int advVersion)
            : base(address, serviceUuid, characteristicUuid, writeCharacteristicUuid, advVersion)
        {
            SerialPort = serialPort;
        }

        public string SerialPort { get; set; }
    }
}
