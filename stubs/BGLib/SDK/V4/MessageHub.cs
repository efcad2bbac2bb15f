// Stand-in for BGLib.SDK.V4's MessageHub and its Connection and GAP messengers (Bluegiga BLED112 dongle library,
// not served by any registry): the low-level BGAPI commands and events 002 calls, answered by the dongle
// stand-in (Dongle.cs). Only the members 002 calls.
using System;
using System.Threading.Tasks;

namespace BGLib.SDK.V4
{
    /// <summary>
    /// The dongle's BGAPI command classes and their events.
    /// </summary>
    public class MessageHub
    {
        internal MessageHub(Dongle dongle)
        {
            Connection = new global::BGLib.SDK.V4.Connection.ConnectionMessenger(dongle);
            GAP = new global::BGLib.SDK.V4.GAP.GAPMessenger(dongle);
        }

        public global::BGLib.SDK.V4.Connection.ConnectionMessenger Connection { get; private set; }

        public global::BGLib.SDK.V4.GAP.GAPMessenger GAP { get; private set; }
    }
}

namespace BGLib.SDK.V4.Connection
{
    /// <summary>
    /// The connection status event: a connection was made (its handle, the device's address least significant
    /// byte first, and the address type).
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(byte connection, byte[] address, GAP.AddressType addressType)
        {
            Connection = connection;
            Address = address;
            AddressType = addressType;
        }

        public byte Connection { get; private set; }
        public byte[] Address { get; private set; }
        public GAP.AddressType AddressType { get; private set; }
    }

    public class ConnectionMessenger
    {
        internal ConnectionMessenger(Dongle dongle)
        {
            dongle.Connected += link => Dongle.Raise(Status, this, new StatusEventArgs(link.Connection, link.Entry.Mac.ToArray(), GAP.AddressType.Public));
        }

        public event EventHandler<StatusEventArgs> Status;
    }
}

namespace BGLib.SDK.V4.GAP
{
    public enum AddressType : byte
    {
        Public = 0,
        Random = 1
    }

    public class GAPMessenger
    {
        private readonly Dongle _dongle;

        internal GAPMessenger(Dongle dongle)
        {
            _dongle = dongle;
        }

        /// <summary>
        /// Starts connecting to the device (gap_connect_direct); the task ends when the dongle has taken the
        /// command. The connection itself is reported by Connection.Status; a device that is not in range is
        /// never reported. Intervals in 1.25 ms units, the supervision time-out in 10 ms units.
        /// </summary>
        public Task ConnectDirectAsync(byte[] address, AddressType addressType, ushort connIntervalMin, ushort connIntervalMax, ushort timeout, ushort latency)
        {
            _dongle.BeginConnect(address, addressType, connIntervalMin);
            return Task.FromResult(true);
        }
    }
}
