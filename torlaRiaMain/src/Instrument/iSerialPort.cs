using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using SystemEx.Protocols.Cppi;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 串口通讯基类: the legacy text protocol "addr:R|W:CMD[:arg...]" ended by "\0", and the binary
    /// telegrams "AA BB CC DD | addr | cmd(2) | length(2) | status | payload | DD CC BB AA".
    /// </summary>
    public class iSerialPort : IDisposable
    {
        /// <summary>
        /// Text and binary replies go through one 8-bit encoding, so every byte 0-255 maps to one char.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        private readonly SerialPort port = new SerialPort();
        private readonly object sync = new object();

        /// <summary>
        /// Text removed from every text reply: the "\0" that ends each reply (so values hold no end mark); null keeps
        /// all (the DPG consoles clear it).
        /// </summary>
        public string DiscardString { get; set; } = "\0";

        /// <summary>
        /// The version text as the instrument reports it.
        /// </summary>
        public string Version { get; set; }

        public string PortName { get { return port.PortName; } set { port.PortName = value; } }
        public int BaudRate { get { return port.BaudRate; } set { port.BaudRate = value; } }
        public Parity Parity { get { return port.Parity; } set { port.Parity = value; } }
        public int DataBits { get { return port.DataBits; } set { port.DataBits = value; } }
        public StopBits StopBits { get { return port.StopBits; } set { port.StopBits = value; } }
        public int WriteTimeout { get { return port.WriteTimeout; } set { port.WriteTimeout = value; } }
        public bool IsOpen { get { return port.IsOpen; } }

        public iSerialPort()
        {
            port.Encoding = Latin1;
        }

        public iSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : this()
        {
            port.PortName = portName;
            port.BaudRate = baudRate;
            port.Parity = parity;
            port.DataBits = dataBits;
            port.StopBits = stopBits;
        }

        /// <summary>
        /// Opens the port once; true when it is open afterwards.
        /// </summary>
        public bool Open()
        {
            try
            {
                if (!port.IsOpen)
                    port.Open();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            return port.IsOpen;
        }

        public void Close()
        {
            if (port.IsOpen)
                port.Close();
        }

        /// <summary>
        /// Sends command + "\0" and reads until the reply holds flag. Reading stops after
        /// retryCount reads in a row that bring nothing, each after interval milliseconds.
        /// Returns what was read, empty when nothing came or the port failed.
        /// </summary>
        public string SendCommand(string command, string flag, int retryCount, int interval = 100)
        {
            List<byte> reply = Exchange(Latin1.GetBytes(command + "\0"), retryCount, interval,
                data => Latin1.GetString(data.ToArray()).Contains(flag));
            string text = Latin1.GetString(reply.ToArray());
            if (!string.IsNullOrEmpty(DiscardString))
                text = text.Replace(DiscardString, string.Empty);
            return text;
        }

        /// <summary>
        /// Sends a text command whose reply is a binary telegram; returns the whole telegram as
        /// one char per byte (ISO-8859-1), empty when none came.
        /// </summary>
        public string SendCommand(string command, int retryCount)
        {
            byte[] frame = SendTelegram(command, retryCount);
            return frame == null ? string.Empty : Latin1.GetString(frame);
        }

        /// <summary>
        /// Sends a text command whose reply is a binary telegram; returns the whole telegram,
        /// start and end marks included, or null.
        /// </summary>
        public byte[] SendTelegram(string command, int retryCount)
        {
            return ExchangeTelegram(Latin1.GetBytes(command + "\0"), retryCount);
        }

        /// <summary>
        /// Sends a binary telegram and returns the datagram of its reply; a missing or broken
        /// reply throws, as the callers catch it.
        /// </summary>
        public CDatagram SendTelegram(CTelegram telegram, int retryCount)
        {
            byte[] frame = ExchangeTelegram(telegram.ToBytes(), retryCount);
            if (frame == null)
                throw new TimeoutException("No telegram from " + PortName);
            return CDatagram.Parse(frame);
        }

        /// <summary>
        /// Writes the request and reads one telegram; null when no whole telegram came.
        /// </summary>
        private byte[] ExchangeTelegram(byte[] request, int retryCount)
        {
            List<byte> data = Exchange(request, retryCount, 100, reply => TelegramLength(reply) >= 0);
            int total = TelegramLength(data);
            return total < 0 ? null : data.GetRange(0, total).ToArray();
        }

        /// <summary>
        /// The length of the telegram data begins with once it is whole, else -1: the start mark, a 10-byte
        /// header whose bytes 7-8 give the payload length (big-endian), the payload and the end mark. Bytes before
        /// the start mark (e.g. an echo) are dropped from data.
        /// </summary>
        private static int TelegramLength(List<byte> data)
        {
            int start = CTelegram.IndexOfStart(data);
            if (start > 0)
                data.RemoveRange(0, start);
            if (start < 0 || data.Count < CTelegram.HeaderLength)
                return -1;
            int total = CTelegram.HeaderLength + ((data[7] << 8) | data[8]) + 4;
            return data.Count >= total ? total : -1;
        }

        /// <summary>
        /// Writes the request and reads until done holds for what came. Reading stops after retryCount
        /// reads in a row that bring nothing, each after interval milliseconds. Returns what was read,
        /// also when the port failed.
        /// </summary>
        private List<byte> Exchange(byte[] request, int retryCount, int interval, Func<List<byte>, bool> done)
        {
            lock (sync)
            {
                List<byte> data = new List<byte>();
                try
                {
                    Open();
                    port.DiscardInBuffer();
                    port.Write(request, 0, request.Length);
                    int empty = 0;
                    while (empty < retryCount)
                    {
                        Thread.Sleep(interval);
                        int count = port.BytesToRead;
                        if (count == 0)
                        {
                            empty++;
                            continue;
                        }
                        empty = 0;
                        byte[] buffer = new byte[count];
                        int read = port.Read(buffer, 0, count);
                        for (int i = 0; i < read; i++)
                            data.Add(buffer[i]);
                        if (done(data))
                            break;
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
                return data;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                Close();
                port.Dispose();
            }
        }
    }
}
