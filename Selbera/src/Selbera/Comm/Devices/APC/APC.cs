using System;
using System.IO.Ports;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The APC pressure controller as the console opens it: over its serial port.
    /// </summary>
    [Serializable]
    public class APC : APCBase
    {
        public APC(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }
    }
}
