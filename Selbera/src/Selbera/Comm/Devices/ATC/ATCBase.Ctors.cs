/*
 * Constructors that pick how an ATCBase reaches its board: by network address, serial port,
 * vid/pid/location, a settings object or an existing client. Each forwards its arguments unchanged
 * to the matching base constructor, except the one-argument serial constructor, which fills in
 * fixed settings, so no transport setup happens here.
 */
using System.IO.Ports;
using System.Net;
using Selbera.Comm.Core;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The transports of ATCBase, as ATCDevice passes them on.
    /// </summary>
    public partial class ATCBase
    {
        /// <summary>
        /// This overload passes the connection-oriented choice through explicitly, while the
        /// two-argument overload below leaves that choice to the base.
        /// </summary>
        public ATCBase(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
        }

        public ATCBase(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
        }

        public ATCBase(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        /// <summary>
        /// A serial port with the settings of the family's boards: 9600 8N2.
        /// </summary>
        public ATCBase(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None))
        {
        }

        public ATCBase(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        public ATCBase(CommSettings settings)
            : base(settings)
        {
        }

        public ATCBase(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }
}
