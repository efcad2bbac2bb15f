/*
 * Carries the CommClient byte stream over a Socket. When the settings are connection-oriented it
 * uses TCP; otherwise it uses UDP with a fixed default peer. Connect creates the one socket field
 * that Available, Read, Write and ClearInBuffer use, and Close shuts it down and nulls it.
 * Settings are cast back to SocketCommSettings on each access through SocketSettings.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Selbera.Comm.Core
{
    /// <summary>
    /// A device over TCP (connection-oriented) or UDP, by SocketCommSettings.
    /// </summary>
    public class SocketCommClient : CommClient
    {
        private Socket _socket;

        public SocketCommClient(SocketCommSettings settings)
            : base(settings)
        {
        }

        private SocketCommSettings SocketSettings
        {
            get { return (SocketCommSettings)Settings; }
        }

        public override int Available
        {
            get { return IsOpen ? _socket.Available : 0; }
        }

        public override bool IsOpen
        {
            // A UDP socket has no connection, so it counts as open as soon as it exists; a TCP
            // socket counts as open only while Connected.
            get { return _socket != null && (!SocketSettings.IsConnectionOriented || _socket.Connected); }
        }

        public override bool Connect()
        {
            Close();
            SocketCommSettings s = SocketSettings;
            try
            {
                if (s.IsConnectionOriented)
                {
                    _socket = new Socket(s.IPAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    _socket.NoDelay = true;
                    // The connect is started asynchronously so that the wait can be bounded by
                    // SocketConnectTimeout; on timeout the socket is closed and false is returned.
                    IAsyncResult pending = _socket.BeginConnect(s.IPAddress, s.Port, null, null);
                    if (!pending.AsyncWaitHandle.WaitOne(s.SocketConnectTimeout))
                    {
                        Close();
                        return false;
                    }
                    // EndConnect throws a SocketException if the attempt finished but failed, for
                    // example when it is refused, and the catch turns that into false.
                    _socket.EndConnect(pending);
                }
                else
                {
                    _socket = new Socket(s.IPAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                    // Connecting a UDP socket only fixes the default remote end for Send and
                    // Receive; no packet is exchanged.
                    _socket.Connect(s.IPAddress, s.Port);
                }
                _socket.SendTimeout = s.WriteTimeout;
                // The receive buffer is at least 4096 bytes, as on the serial client.
                _socket.ReceiveBufferSize = Math.Max(s.ReadBufferSize, 4096);
                return true;
            }
            catch (SocketException)
            {
                Close();
                return false;
            }
        }

        public override void Close()
        {
            if (_socket != null)
            {
                try
                {
                    // Shutdown is attempted only on a connected socket, and its SocketException is
                    // ignored so that Close still releases the socket and resets the field.
                    if (_socket.Connected)
                        _socket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                }
                _socket.Close();
                _socket = null;
            }
        }

        public override void ClearInBuffer()
        {
            byte[] rx;
            // Drains queued input by reading and discarding it, looping because more bytes can
            // arrive during a read.
            while (Available > 0)
                Read(out rx, Available);
        }

        public override int Read(out byte[] data, int count)
        {
            // Receive returns what has arrived, up to count, and the array is trimmed to that
            // length; a 0 from a TCP peer that has shut down gives an empty array.
            data = new byte[count];
            int len = _socket.Receive(data, 0, count, SocketFlags.None);
            if (len < count)
                Array.Resize(ref data, len);
            return len;
        }

        public override void Write(byte[] data, int offset, int count)
        {
            _socket.Send(data, offset, count, SocketFlags.None);
        }
    }
}
