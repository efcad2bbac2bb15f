// Stand-in for a serial port that is a pseudo-terminal (the instrument simulator's serial side,
// stubs/devices/simulator.py --pty): Mono's SerialPort cannot open a pty, because it sets the DTR/RTS
// modem lines with an ioctl that a pty refuses ("Inappropriate ioctl for device"). The simulator puts the
// pty in raw mode, so its bytes are read and written here as a plain file; a reader thread gathers them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Selbera.Comm.Core
{
    internal sealed class PtyPort : IDisposable
    {
        private readonly FileStream _stream;
        private readonly Queue<byte> _received = new Queue<byte>();
        private readonly Thread _reader;
        private volatile bool _open = true;

        private PtyPort(string path)
        {
            _stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1, false);
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "pty " + path };
            _reader.Start();
        }

        /// <summary>The device portName opened as a file (a pty SerialPort refused), or null.</summary>
        public static PtyPort TryOpen(string portName)
        {
            try
            {
                return new PtyPort(portName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return null;
            }
        }

        public bool IsOpen
        {
            get { return _open; }
        }

        public int BytesToRead
        {
            get
            {
                lock (_received)
                    return _received.Count;
            }
        }

        private void ReadLoop()
        {
            byte[] buffer = new byte[4096];
            try
            {
                while (_open)
                {
                    int n = _stream.Read(buffer, 0, buffer.Length);
                    if (n <= 0)
                        break;
                    lock (_received)
                        for (int i = 0; i < n; i++)
                            _received.Enqueue(buffer[i]);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }
        }

        public int Read(byte[] data, int offset, int count)
        {
            lock (_received)
            {
                int n = Math.Min(count, _received.Count);
                for (int i = 0; i < n; i++)
                    data[offset + i] = _received.Dequeue();
                return n;
            }
        }

        public void Write(byte[] data, int offset, int count)
        {
            _stream.Write(data, offset, count);
            _stream.Flush();
        }

        public void DiscardInBuffer()
        {
            lock (_received)
                _received.Clear();
        }

        public void Dispose()
        {
            _open = false;
            _stream.Dispose();
        }
    }
}
