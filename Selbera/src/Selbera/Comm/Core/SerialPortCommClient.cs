/*
 * Wraps a System.IO.Ports.SerialPort as a CommClient. Connect builds and opens the port from the
 * serial settings, and the other members work on that one port field until Close disposes it and
 * sets it back to null. Read and Write call the port directly, so they need a successful Connect
 * first.
 */
using System;
using System.IO;
using System.IO.Ports;

namespace Selbera.Comm.Core
{
    /// <summary>
    /// A device on a serial port, by SerialPortCommSettings.
    /// </summary>
    public class SerialPortCommClient : CommClient
    {
        /// <summary>
        /// Null before Connect, after Close and after a failed Connect; IsOpen and Available both
        /// check it before use.
        /// </summary>
        private SerialPort _port;

        public SerialPortCommClient(SerialPortCommSettings settings)
            : base(settings)
        {
        }

        public override int Available
        {
            // Reports 0 rather than touching a port that is closed or null.
            get { return !IsOpen ? 0 : _port.BytesToRead; }
        }

        public override bool IsOpen
        {
            get { return _port != null && _port.IsOpen; }
        }

        public override bool Connect()
        {
            // Any earlier port is closed and disposed first, so a repeated Connect starts from a
            // fresh port.
            Close();
            SerialPortCommSettings s = (SerialPortCommSettings)Settings;
            try
            {
                _port = new SerialPort(s.PortName, s.Baudrate, s.Parity, s.DataBits, s.StopBits);
                _port.ReadTimeout = s.ReadTimeout;
                _port.WriteTimeout = s.WriteTimeout;
                // Each buffer is at least 4096 bytes: a setting of 1024 gives 4096, while one of
                // 8192 stays 8192.
                _port.ReadBufferSize = Math.Max(s.ReadBufferSize, 4096);
                _port.WriteBufferSize = Math.Max(s.WriteBufferSize, 4096);
                _port.Open();
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is InvalidOperationException)
            {
                // Open failures, such as a busy or unknown port or bad settings, return false, and
                // Close disposes the half-built port so IsOpen reads false.
                Close();
                return false;
            }
        }

        public override void Close()
        {
            if (_port != null)
            {
                if (_port.IsOpen)
                    _port.Close();
                _port.Dispose();
                _port = null;
            }
        }

        public override void ClearInBuffer()
        {
            if (IsOpen)
                _port.DiscardInBuffer();
        }

        public override void ClearOutBuffer()
        {
            if (_port != null && _port.IsOpen)
                _port.DiscardOutBuffer();
        }

        public override int Read(out byte[] data, int count)
        {
            // SerialPort.Read may return fewer bytes than asked, and the array is cut to the count
            // received: asking 16 and getting 5 leaves data of length 5. If nothing arrives within
            // ReadTimeout, the TimeoutException passes to the caller.
            data = new byte[count];
            int len = _port.Read(data, 0, count);
            if (len < count)
                Array.Resize(ref data, len);
            return len;
        }

        public override void Write(byte[] data, int offset, int count)
        {
            _port.Write(data, offset, count);
        }
    }
}
