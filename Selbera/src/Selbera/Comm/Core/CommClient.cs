/*
 * Implements the request/reply logic shared by the stream transports on top of the abstract read,
 * write, buffer and connection members that each transport overrides. Execute clears stale input,
 * writes the command and polls Receive, retrying up to the policy's try count. ExecuteScalar polls
 * without sending, and ExetuteNonQuery only writes. One lock per client serializes these
 * exchanges. On a transport exception the client is closed, so the next call reconnects through
 * Connect, and Create picks the transport from the settings' type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Core
{
    /// <summary>
    /// The request/reply exchange shared by the stream transports: send, then gather bytes until the
    /// policy's end-of-frame appears, RequestTimeOut passes before the first byte, or ReceiveIdleTimeOut
    /// passes after the last one; TryCount sends in all. Leading end-of-frame characters are skipped.
    /// </summary>
    public abstract class CommClient : ICommClient
    {
        /// <summary>
        /// Held for the whole of each exchange, so threads sharing a client cannot interleave one
        /// send with another thread's reply.
        /// </summary>
        private readonly object _lock = new object();
        private CommSettings _settings;

        protected CommClient(CommSettings settings)
        {
            _settings = settings;
            // Default policy: 1000 ms for the first byte, 100 ms of silence to end a reply and one
            // send. It has no end-of-frame, so replies end on silence alone.
            Policy = new iPolicy(1000, 100, 1);
        }

        public iPolicy Policy { get; set; }

        public CommSettings Settings
        {
            get { return _settings; }
        }

        /// <summary>
        /// Here only the reference is replaced, and an open transport is not closed or reopened.
        /// From then on, the buffer and timeout properties below read the new object.
        /// </summary>
        public virtual void SetCommSettings(CommSettings settings)
        {
            _settings = settings;
        }

        public abstract int Available { get; }
        public abstract bool IsOpen { get; }
        public abstract bool Connect();
        public abstract void Close();
        public abstract void ClearInBuffer();
        public abstract int Read(out byte[] data, int count);
        public abstract void Write(byte[] data, int offset, int count);

        public virtual void ClearOutBuffer()
        {
        }

        public void ClearAllBuffer()
        {
            ClearInBuffer();
            ClearOutBuffer();
        }

        public int Read(out byte[] data)
        {
            return Read(out data, Math.Max(Available, 1));
        }

        public void Write(byte[] data)
        {
            Write(data, 0, data.Length);
        }

        public void Write(byte[] data, int offset)
        {
            Write(data, offset, data.Length - offset);
        }

        public int ReadBufferSize
        {
            get { return Settings.ReadBufferSize; }
            set { Settings.ReadBufferSize = value; }
        }

        public int ReadTimeout
        {
            get { return Settings.ReadTimeout; }
            set { Settings.ReadTimeout = value; }
        }

        public int WriteBufferSize
        {
            get { return Settings.WriteBufferSize; }
            set { Settings.WriteBufferSize = value; }
        }

        public int WriteTimeout
        {
            get { return Settings.WriteTimeout; }
            set { Settings.WriteTimeout = value; }
        }

        /// <summary>Not raised: replies are gathered by the exchanges.</summary>
        public event DataReceivedEventHandler DataReceived { add { } remove { } }

        public iResult Execute(iCommand command)
        {
            return Execute(command, Policy);
        }

        public iResult Execute(iCommand command, iPolicy policy)
        {
            // A command with no bytes returns a result with no client, command or data, so
            // IsCorrect is false.
            if (command.Data == null)
                return new iResult();
            lock (_lock)
            {
                // A closed transport is opened on demand. If that fails, the result carries the
                // command and policy but no data.
                if (!IsOpen && !Connect())
                    return new iResult(this, command, policy);
                // A TryCount of 0 or less still sends once.
                int tryTimes = Math.Max(policy.TryCount, 1);
                try
                {
                    for (int count = 0; count < tryTimes; count++)
                    {
                        // Clearing before each send drops stale bytes, such as a late reply to an
                        // earlier try, that would otherwise be read as the start of this reply.
                        ClearInBuffer();
                        Write(command.Data);
                        byte[] data = Receive(policy);
                        if (data != null)
                            return new iResult(this, command, policy, data);
                    }
                }
                catch (Exception ex) when (IsTransportFault(ex))
                {
                    // The line went away (peer closed, port removed): no reply; the next call reconnects.
                    Close();
                }
                // Reached when every try timed out or the transport failed, so Data stays null.
                return new iResult(this, command, policy);
            }
        }

        public void ExetuteNonQuery(iCommand command)
        {
            lock (_lock)
            {
                if (!IsOpen && !Connect())
                    return;
                try
                {
                    // Nothing is read back, so any reply waits in the input buffer until the next
                    // Execute clears it or an ExecuteScalar reads it.
                    Write(command.Data);
                }
                catch (Exception ex) when (IsTransportFault(ex))
                {
                    Close();
                }
            }
        }

        public iResult ExecuteScalar()
        {
            return ExecuteScalar(Policy);
        }

        /// <summary>
        /// Receives without sending first (the rest of a reply, or what the device sends on its own);
        /// bytes already waiting count as the start.
        /// </summary>
        public iResult ExecuteScalar(iPolicy policy)
        {
            if (policy == null)
                return new iResult();
            lock (_lock)
            {
                if (!IsOpen && !Connect())
                    return new iResult();
                int tryTimes = Math.Max(policy.TryCount, 1);
                try
                {
                    for (int count = 0; count < tryTimes; count++)
                    {
                        byte[] data = Receive(policy);
                        if (data != null)
                            return new iResult(this, policy, data);
                    }
                }
                catch (Exception ex) when (IsTransportFault(ex))
                {
                    Close();
                }
                // Unlike Execute, an unanswered receive here returns an empty array rather than
                // null; IsCorrect is false either way.
                return new iResult(this, policy, new byte[] { });
            }
        }

        /// <summary>
        /// Polls every 2 ms. Until a byte is kept, end-of-frame characters at the start of each
        /// chunk are dropped and RequestTimeOut runs from the call; after that, the idle clock
        /// restarts on each chunk. Example with Eof "\r\n": chunks "\r\n" then "OK\r\n" give
        /// "OK\r\n", which EndsFrame matches, so it is returned with its trailing end-of-frame.
        /// Without Eof, "OK" arriving at 300 ms is returned at about 400 ms under the default
        /// policy.
        /// </summary>
        private byte[] Receive(iPolicy policy)
        {
            List<byte> buffer = new List<byte>();
            Stopwatch sinceStart = Stopwatch.StartNew();
            Stopwatch sinceLast = Stopwatch.StartNew();
            while (true)
            {
                if (Available > 0)
                {
                    byte[] rx;
                    int len = Read(out rx);
                    if (len > 0)
                    {
                        int start = 0;
                        if (buffer.Count == 0 && policy.Eof != null)
                            while (start < len && Array.IndexOf(policy.Eof, (char)rx[start]) >= 0)
                                start++;
                        for (int i = start; i < len; i++)
                            buffer.Add(rx[i]);
                        if (buffer.Count > 0)
                        {
                            sinceLast.Restart();
                            if (policy.Eof != null && policy.Eof.Length > 0 && EndsFrame(buffer, policy.Eof))
                                return buffer.ToArray();
                        }
                        continue;
                    }
                }
                if (buffer.Count == 0)
                {
                    if (sinceStart.ElapsedMilliseconds > policy.RequestTimeOut)
                        return null;
                }
                else if (sinceLast.ElapsedMilliseconds > policy.ReceiveIdleTimeOut)
                {
                    return buffer.ToArray();
                }
                Thread.Sleep(2);
            }
        }

        private static bool IsTransportFault(Exception ex)
        {
            // Only these exception types close the transport and end the exchange without data.
            // Any other exception reaches the caller, with the lock released by the lock
            // statement.
            return ex is System.IO.IOException || ex is System.Net.Sockets.SocketException || ex is ObjectDisposedException
                || ex is InvalidOperationException || ex is TimeoutException;
        }

        /// <summary>
        /// Compares the tail of the buffer byte by byte with the end-of-frame characters. Each
        /// character is cast to a byte, so only its low byte counts.
        /// </summary>
        private static bool EndsFrame(List<byte> buffer, char[] eof)
        {
            if (buffer.Count < eof.Length)
                return false;
            for (int i = 0; i < eof.Length; i++)
                if (buffer[buffer.Count - eof.Length + i] != (byte)eof[i])
                    return false;
            return true;
        }

        /// <summary>
        /// The transport for settings: TCP/UDP, serial port or USB.
        /// </summary>
        public static ICommClient Create(CommSettings settings)
        {
            // Dispatch is by the settings' runtime type. BLE settings are not matched here, so
            // they end in NotSupportedException, as null does.
            if (settings is SocketCommSettings)
                return new SocketCommClient((SocketCommSettings)settings);
            if (settings is SerialPortCommSettings)
                return new SerialPortCommClient((SerialPortCommSettings)settings);
            if (settings is USBCommSettings)
                return new USBCommClient((USBCommSettings)settings);
            throw new NotSupportedException(settings == null ? "no settings" : settings.GetType().Name);
        }

        public void Dispose()
        {
            Close();
        }
    }
}
