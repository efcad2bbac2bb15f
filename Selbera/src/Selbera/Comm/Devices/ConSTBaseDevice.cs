using System;
using System.IO.Ports;
using System.Net;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Core;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The rest of ConSTBaseDevice (declared in 011_SelberaCommDevices/src/APC2Base.cs with three of its
    /// constructors): the other transport constructors its subclasses call, and the module address and
    /// prefix of ConST requests ("&lt;Prefix&gt;&lt;Address&gt;:R|W:&lt;CMD&gt;"), which a module tunnelled through
    /// another device (e.g. the HPC's external modules) carries.
    /// </summary>
    public partial class ConSTBaseDevice : SCPI_ECHO_BaseDevice
    {
        #region Declared in 011 too: drop these three here when 011_SelberaCommDevices joins the build
        public ConSTBaseDevice(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
        }

        public ConSTBaseDevice(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
        }

        public ConSTBaseDevice(ICommClient commInstance)
            : base(commInstance)
        {
        }
        #endregion

        public ConSTBaseDevice(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public ConSTBaseDevice(string serialPortName, DefaultDeviceCommSettings settings)
            : base(serialPortName, settings)
        {
        }

        public ConSTBaseDevice(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        public ConSTBaseDevice(CommSettings settings)
            : base(settings)
        {
        }

        public string Prefix { get; set; } = string.Empty;
        public int Address { get; set; } = 255;

        /// <summary>
        /// One ConST exchange with this module.
        /// </summary>
        public iResult Execute(RWMark mark, string command, params string[] args)
        {
            iConSTCommand text = new iConSTCommand(Prefix, Address, mark, command, CmdPostfixs,
                CommInstance.Settings != null && CommInstance.Settings.Encoding != null ? CommInstance.Settings.Encoding : System.Text.Encoding.ASCII,
                args.Length == 0 ? null : args);
            return CommInstance.Execute(text, Policy);
        }

        public virtual bool Test()
        {
            return IsExist();
        }

        public virtual iErrorCode GetDeviceErrorCode(string data)
        {
            return iErrorCode.None;
        }
    }
}
