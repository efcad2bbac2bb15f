using System;
using System.IO.Ports;
using System.Net;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// What every device has: its transport (made by the transport constructors), the exchange policy,
    /// retries, identity and the lock that keeps one exchange at a time.
    /// </summary>
    public abstract class BaseDevice
    {
        private readonly object _executeLock = new object();
        private ICommClient _commInstance;

        protected BaseDevice(IPAddress ipAddress, int port, bool isConnectionOriented)
            : this(new SocketCommSettings(ipAddress, port, isConnectionOriented))
        {
        }

        protected BaseDevice(IPAddress ipAddress, int port)
            : this(ipAddress, port, true)
        {
        }

        protected BaseDevice(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : this(new SerialPortCommSettings(serialPortName, baudrate, databits, stopBits, parity))
        {
        }

        protected BaseDevice(string serialPortName, DefaultDeviceCommSettings settings)
            : this(new SerialPortCommSettings(serialPortName, settings.Baudrate, settings.DataBits, settings.StopBits, settings.Parity))
        {
            SetDefaultDeviceCommSettings(settings);
        }

        protected BaseDevice(ushort vid, ushort pid, string location)
            : this(new USBCommSettings(vid, pid, location))
        {
        }

        protected BaseDevice(CommSettings settings)
            : this(CommClient.Create(settings))
        {
        }

        protected BaseDevice(ICommClient commInstance)
        {
            _commInstance = commInstance;
            Policy = new iPolicy(1000, 100, 1);
            RetryCount = 0;
            RetryTimeSpan = 100;
            Name = string.Empty;
            SN = string.Empty;
        }

        public ICommClient CommInstance
        {
            get { return _commInstance; }
        }

        public object ExecuteLock
        {
            get { return _executeLock; }
        }

        public iPolicy Policy { get; set; }
        /// <summary>How many times a failed call is repeated.</summary>
        public int RetryCount { get; set; }
        /// <summary>The pause (ms) before a repeat.</summary>
        public int RetryTimeSpan { get; set; }
        public string Name { get; set; }
        public string SN { get; set; }
        public object Tag { get; set; }
        /// <summary>The serial line the device family uses by default.</summary>
        public DefaultDeviceCommSettings DefaultDeviceCommSettings { get; private set; }

        public void SetDefaultDeviceCommSettings(DefaultDeviceCommSettings settings)
        {
            DefaultDeviceCommSettings = settings;
        }

        public virtual void Initialize()
        {
        }

        public virtual bool IsExist()
        {
            return false;
        }

        public virtual string GetName()
        {
            return Name;
        }

        public virtual string GetSN()
        {
            return SN;
        }

        /// <summary>
        /// One exchange of a prepared request (a text or a binary frame).
        /// </summary>
        public iResult Execute(iCommand command)
        {
            return Execute(command, Policy);
        }

        public iResult Execute(iCommand command, iPolicy policy)
        {
            return CommInstance.Execute(command, policy);
        }

        /// <summary>
        /// Sends a prepared request without waiting for a reply.
        /// </summary>
        public void ExetuteNonQuery(iCommand command)
        {
            CommInstance.ExetuteNonQuery(command);
        }

        /// <summary>Opens the transport; true when it is open.</summary>
        public bool Open()
        {
            return CommInstance.Connect();
        }

        public void Close()
        {
            CommInstance.Close();
        }
    }
}
