/*
 * Talks to a module over one shared serial port. GetInstance hands out a single instance,
 * SetPortName opens the port under a given name, and SendCommand writes a NUL-terminated command
 * and collects text until a marker appears or the line stays quiet. FindCOM and UpdateMaster are
 * built on it and return false while the port is closed.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Threading;

namespace UpdateWMDToHID
{
    public class WMDSerial : IDisposable
    {
        static WMDSerial wmdSerial = null;

        private SerialPort _WmdSerialPort;
        private SerialPort WMDSerialPort
        {
            get
            {
                if (_WmdSerialPort == null)
                {
                    // Created on first use with COM1, 9600 baud, no parity, 8 data bits and one
                    // stop bit; the shown code changes only the name afterwards.
                    _WmdSerialPort = new SerialPort("COM1", 9600, Parity.None, 8, StopBits.One);
                }
                return _WmdSerialPort;
            }
        }

        public static WMDSerial GetInstance()
        {
            if (wmdSerial == null) wmdSerial = new WMDSerial();
            return wmdSerial;
        }

        /// <summary>
        /// Reads the backing field directly, so it is false while the port was never created
        /// through WMDSerialPort.
        /// </summary>
        public bool Online
        {
            get
            {
                return _WmdSerialPort != null && _WmdSerialPort.IsOpen;
            }
        }

        /// <summary>
        /// Open can throw when the named port is missing or busy, and the exception reaches the
        /// caller.
        /// </summary>
        public void SetPortName(string portName)
        {
            // An open port is closed first, because its name cannot change while it is open.
            if (WMDSerialPort.IsOpen) WMDSerialPort.Close();
            WMDSerialPort.PortName = portName;
            WMDSerialPort.Open();
        }

        /// <summary>
        /// Both buffers are discarded so older bytes do not count as the reply. Every 100 ms the
        /// received text is appended. emptyOutCount quiet polls in a row end the loop, so with 3 it
        /// stops about 300 ms after data stops, and the counter resets whenever data arrives.
        /// </summary>
        private string SendCommand(string command, string breakFlag, int emptyOutCount)
        {
            string reciveMsg = string.Empty;
            if (!WMDSerialPort.IsOpen) return string.Empty;
            WMDSerialPort.DiscardInBuffer();
            WMDSerialPort.DiscardOutBuffer();
            WMDSerialPort.Write(string.Format("{0}\0", command));
            int emptyCount = 0;
            while (true)
            {
                System.Threading.Thread.Sleep(100);
                string rec = WMDSerialPort.ReadExisting();
                if (rec == string.Empty)
                {
                    if ((++emptyCount) >= emptyOutCount)
                    {
                        break;
                    }
                }
                else
                {
                    emptyCount = 0;
                    reciveMsg += rec;
                }
                if (reciveMsg.Contains(breakFlag)) { break; }
            }
            return reciveMsg;
        }

        public void Dispose()
        {
            try
            {
                if (WMDSerialPort != null) WMDSerialPort.Dispose();
                if (WMDSerialPort.IsOpen) WMDSerialPort.Close();
            }
            catch (Exception ex)
            { }
        }

        public bool FindCOM()
        {
            string cmd = "RFD:010";
            string msg = this.SendCommand(cmd, "\0", 3);
            return msg.Contains("NETWORK_STATE");
        }

        public bool UpdateMaster()
        {
            string cmd = "RFD:999";
            string msg = this.SendCommand(cmd, "\0", 3);
            return msg.Contains("OK");
        }
    }
}
