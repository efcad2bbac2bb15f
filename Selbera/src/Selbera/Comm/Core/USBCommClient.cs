// Stand-in for the USB transport of Windows: an instrument on USB (vid, pid, location) is reached at the
// endpoint the Selbera.IO.USB stand-in lists for it (stubs/devices/usb-devices.txt): "127.0.0.1:<port>" is
// the instrument simulator over TCP, anything else a serial device path (a simulator pseudo-terminal).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Net;
using Selbera.IO.USB;

namespace Selbera.Comm.Core
{
    /// <summary>
    /// Finds the USB instrument by vid, pid and optional location, then hands all I/O to a socket
    /// or serial client built for the endpoint the device is listed under.
    /// </summary>
    public class USBCommClient : CommClient
    {
        /// <summary>
        /// The client actually used. It is null until Connect finds a matching device, and again
        /// after Close.
        /// </summary>
        private CommClient _inner;

        public USBCommClient(USBCommSettings settings)
            : base(settings)
        {
        }

        public override int Available
        {
            get { return _inner == null ? 0 : _inner.Available; }
        }

        public override bool IsOpen
        {
            get { return _inner != null && _inner.IsOpen; }
        }

        public override bool Connect()
        {
            Close();
            USBCommSettings s = (USBCommSettings)Settings;
            List<DeviceProperties> devices = new List<DeviceProperties>();
            USBDevice.Find(s.Vid, s.Pid, ref devices);
            // An empty or null Location accepts the first device listed for the vid and pid;
            // otherwise the location must match exactly.
            DeviceProperties device = devices.Find(d => string.IsNullOrEmpty(s.Location) || d.DeviceLocation == s.Location);
            if (device == null)
                return false;
            string endpoint = device.Endpoint;
            int colon = endpoint.LastIndexOf(':');
            IPAddress address;
            int port;
            if (colon > 0 && IPAddress.TryParse(endpoint.Substring(0, colon), out address)
                && int.TryParse(endpoint.Substring(colon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
                _inner = new SocketCommClient(new SocketCommSettings(address, port, true));
            else
                _inner = new SerialPortCommClient(new SerialPortCommSettings(endpoint, 115200, 8, StopBits.One, Parity.None));
            // The encoding, timeouts and buffer sizes of the USB settings are copied onto the
            // inner client's settings before it connects, so they govern the real transport.
            _inner.SetCommSettings(CopyCommon(_inner.Settings, s));
            return _inner.Connect();
        }

        /// <summary>
        /// Changes target in place and returns it, copying only the five shared fields and leaving
        /// the transport-specific ones of target as they are.
        /// </summary>
        private static CommSettings CopyCommon(CommSettings target, CommSettings source)
        {
            target.Encoding = source.Encoding;
            target.ReadBufferSize = source.ReadBufferSize;
            target.ReadTimeout = source.ReadTimeout;
            target.WriteBufferSize = source.WriteBufferSize;
            target.WriteTimeout = source.WriteTimeout;
            return target;
        }

        public override void Close()
        {
            if (_inner != null)
            {
                _inner.Close();
                _inner = null;
            }
        }

        public override void ClearInBuffer()
        {
            if (_inner != null)
                _inner.ClearInBuffer();
        }

        public override int Read(out byte[] data, int count)
        {
            // Read and Write go straight to the inner client, so they need a prior Connect that
            // found a device.
            return _inner.Read(out data, count);
        }

        public override void Write(byte[] data, int offset, int count)
        {
            _inner.Write(data, offset, count);
        }
    }
}
