/*
 * Base class for the switching box device, which adds nothing to PCBBase and exists to be
 * subclassed. Each constructor forwards its arguments unchanged to the matching PCBBase
 * constructor, so every instance gets the defaults from ConstructDefaultInfo unless a subclass
 * overrides that method. Because the class is abstract, only concrete subclasses can be created.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.IO.Ports;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Client;
using Selbera.Comm.Devices.Interface;
using Selbera.Utility.XmlToolGenerator;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Commander.v2;
using Selbera.Comm.Devices.SwitchingBox.Command;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Switching box(切换箱有40个热电偶通道)
    /// </summary>
    [Serializable]
    public abstract class SwitchingBoxBase : PCBBase
    {
        #region constructors
        public SwitchingBoxBase(string serialportName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialportName, baudrate, databits, stopBits, parity)
        {
        }
        public SwitchingBoxBase(string serialportName)
            : base(serialportName)
        {
        }
        public SwitchingBoxBase(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
        }
        public SwitchingBoxBase(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
        }
        /// <summary>
        /// Opens the device through USB vendor id, product id and location, like the matching
        /// PCBBase constructor.
        /// </summary>
        public SwitchingBoxBase(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {

        }
        /// <summary>
        /// 通过serailport,network等已经初始化好的端口来构建对象
        /// </summary>
        /// <param name="settings"></param>
        public SwitchingBoxBase(CommSettings settings)
            : base(settings)
        {
        }
        /// <summary>
        /// Takes an existing comm client; the defaults from ConstructDefaultInfo are still applied
        /// to it.
        /// </summary>
        public SwitchingBoxBase(ICommClient commInstance)
            : base(commInstance)
        {
        }
        #endregion
    }
}
