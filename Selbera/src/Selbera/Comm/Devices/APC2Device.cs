/*
 * Exposes APC2Base as a concrete serializable type with no behaviour of its own: each constructor
 * passes its arguments unchanged to the matching base constructor, which handles the network,
 * serial, settings or existing-client setup.
 */
using System;
using System.IO.Ports;
using System.Net;
using Selbera.Comm.Core;
using Selbera.Domain;

namespace Selbera.Comm.Devices
{
    [Serializable]
    public class APC2Device : APC2Base
    {
        #region Constructors
        public APC2Device(IPAddress ipAddress, int port, bool isConnectionOriented) : base(ipAddress, port, isConnectionOriented)
        {
        }

        /// <summary>
        /// Unlike the overload above, this one omits the connection-oriented flag and leaves it to
        /// the base.
        /// </summary>
        public APC2Device(IPAddress ipAddress, int port) : base(ipAddress, port)
        {
        }

        public APC2Device(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        /// <summary>
        /// Omits the serial framing arguments, leaving them to the base.
        /// </summary>
        public APC2Device(string serialPortName)
            : base(serialPortName)
        {
        }

        public APC2Device(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        public APC2Device(CommSettings settings) : base(settings)
        {
        }

        public APC2Device(ICommClient commInstance) : base(commInstance)
        {
        }

        #endregion

    }
}
