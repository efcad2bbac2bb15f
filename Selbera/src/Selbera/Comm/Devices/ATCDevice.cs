/*
 * ATCDevice is a concrete, serializable ATCBase that adds no behavior of its own. Each constructor
 * forwards its arguments unchanged to the matching base constructor: network address, serial port,
 * vid/pid/location, settings object or an existing client.
 */
using System;
using System.IO.Ports;
using System.Net;
using Selbera.Comm.Core;

namespace Selbera.Comm.Devices
{
    [Serializable]
    public class ATCDevice : ATCBase
    {
        /// <summary>
        /// The two network constructors differ only in whether isConnectionOriented is passed; the
        /// shorter one leaves that choice to the base class.
        /// </summary>
        public ATCDevice(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
        }

        public ATCDevice(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
        }

        public ATCDevice(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public ATCDevice(string serialPortName)
            : base(serialPortName)
        {
        }

        public ATCDevice(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        public ATCDevice(CommSettings settings)
            : base(settings)
        {
        }

        public ATCDevice(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }
}
