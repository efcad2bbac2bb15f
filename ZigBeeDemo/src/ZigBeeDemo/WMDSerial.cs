/*
 * Talks to the wireless master over a serial port that is created on first use. SetPortName must
 * open the port before anything else, or every command returns an empty string. SendCommand writes
 * a NUL-terminated command and polls for the reply. FindCOM, GetMasterVersion and UpdateMaster
 * each send one fixed command through it and inspect the reply text.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

namespace ZigBeeDemo
{
    public class WMDSerial : IDisposable
    {
        #region fields
        private SerialPort _wmdSerialPort;
        /// <summary>
        /// Appended to every command SendCommand writes, so each command goes out terminated by a
        /// NUL character.
        /// </summary>
        private string CommandAppendix = "\0";
        /// <summary>
        /// Milliseconds slept before each read in SendCommand; with emptyOutCount 3, a silent
        /// device is given up on after about 600 ms.
        /// </summary>
        private int ReadingTimeout = 200; 
        #endregion fields

        #region properties
        /// <summary>
        /// Created on COM1 at 9600 baud, no parity, 8 data bits and one stop bit; SetPortName later
        /// renames and opens it.
        /// </summary>
        SerialPort WMDSerialPort
        {
            get
            {
                if (_wmdSerialPort == null)
                {
                    _wmdSerialPort = new SerialPort("COM1", 9600, Parity.None, 8, StopBits.One);
                }
                return _wmdSerialPort;
            }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Clears both buffers and writes the command, then every ReadingTimeout ms appends
        /// whatever has arrived. It stops when the text so far contains breakFlag, or after
        /// emptyOutCount empty reads in a row, since any data resets the counter.
        /// </summary>
        public string SendCommand(string command,string breakFlag,int emptyOutCount)
        {
            string resultValue = string.Empty;
            if (!WMDSerialPort.IsOpen) return string.Empty;
            WMDSerialPort.DiscardInBuffer();
            WMDSerialPort.DiscardOutBuffer();
            WMDSerialPort.Write(command + CommandAppendix);
            int i = 0; 
            while (true)
            {
                Thread.Sleep(ReadingTimeout);
                string result = WMDSerialPort.ReadExisting();
                if (result == string.Empty)
                {
                    if ((i = i + 1) >= emptyOutCount)
                    {
                        break;
                    }
                }
                else
                {
                    i = 0;
                    resultValue += result;
                }
                // The whole accumulated text is searched, so a flag split across two reads is
                // still found.
                if (resultValue.Contains(breakFlag)) 
                {
                    break;
                }
            }
            return resultValue;
        }

        internal bool Online
        {
            get
            {
                // Uses the field rather than the property, so checking the state never creates a
                // port.
                return _wmdSerialPort != null && _wmdSerialPort.IsOpen;
            }
            
        }

        public void SetPortName(string portName)
        {
            // SerialPort does not allow PortName to change while open, so an open port is closed
            // first.
            if (WMDSerialPort.IsOpen) WMDSerialPort.Close();
            WMDSerialPort.PortName = portName;
            WMDSerialPort.Open();
        }

        public void Dispose()
        {
            try
            {
                if(WMDSerialPort!=null)WMDSerialPort.Dispose();
                if (WMDSerialPort.IsOpen) WMDSerialPort.Close();
            }
            catch { }
        }
        #endregion methods

        #region SerialPort Operations
        public bool FindCOM()
        {
            string command = "RFD:010";
            string respCmd = SendCommand(command, "\0", 3);
            return respCmd.Contains("NETWORK_STATE");
        }
        public string GetMasterVersion() 
        {
            string command = "RFD:900";
            string respCmd = SendCommand(command, "\0", 3);
            ErrorLog.Exception(new Exception("Reading Wireless Master Type and Version (RFD:900) : "+respCmd));
            string retValue = string.Empty;
            // The reply may span several lines; the first line containing WMD is returned,
            // otherwise an empty string.
            var pList = respCmd.Split('\n');
            foreach (var m in pList)
            {
                if (m.Contains("WMD"))
                {
                    return m;
                }
            }
            return retValue;
        }
        public bool UpdateMaster()
        {
            string command = "RFD:999";
            string respCmd = SendCommand(command, "\0", 3);
            ErrorLog.Exception(new Exception("Update Wireless Master (RFD:999) : " + respCmd));
            return respCmd.Contains("OK");            
        }
        #endregion
    }
}
