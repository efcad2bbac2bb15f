using System;
using System.IO.Ports;
using System.Net;
using Selbera.Comm.Core;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// ATCUBase is PCBBase under its older name: RTC and UTC derive from it, and every member they
    /// override or call is PCBBase's. Only the constructors RTC and UTC call are added here.
    /// </summary>
    [Serializable]
    public class ATCUBase : PCBBase
    {
        public ATCUBase(IPAddress ipAddress, int port, bool isConnectionOriented) : base(ipAddress, port, isConnectionOriented) { }
        public ATCUBase(IPAddress ipAddress, int port) : base(ipAddress, port) { }
        public ATCUBase(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity) : base(serialPortName, baudrate, databits, stopBits, parity) { }
        public ATCUBase(string serialPortName) : base(serialPortName) { }
        public ATCUBase(ushort vid, ushort pid, string location) : base(vid, pid, location) { }
        public ATCUBase(CommSettings settings) : base(settings) { }
        public ATCUBase(ICommClient commInstance) : base(commInstance) { }
    }
}
