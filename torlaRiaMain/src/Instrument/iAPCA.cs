using System;
using System.Drawing;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Wraps an APC2 device (USB PID 0x02F9 or network "APC2") for the application; its window is
    /// apcaInstrument, which reads tasks, results and breather-valve records through DeviceInstance.
    /// </summary>
    public class iAPCA : iInstrument, INetwork
    {
        private APC2Device _DeviceInstance;
        public APC2Device DeviceInstance
        {
            get { return _DeviceInstance; }
            set { _DeviceInstance = value; }
        }

        public int TryCount { get { return GlobalParameters.GetTryCount(); } }
        public int RequestDelauMs { get { return GlobalParameters.GetRequestDelauMs(); } }
        public int ReceiveDelayMs { get { return GlobalParameters.GetReceiveDelayMs(); } }
        public int ResponseDelayMs { get { return GlobalParameters.GetResponseDelayMs(); } }

        /// <summary>
        /// 通过USB设备构造
        /// </summary>
        public iAPCA(int vid, int pid, APC2Device usbDevice)
            : base(vid, pid)
        {
            DeviceInstance = usbDevice;
            this.SetConfiguration();
            this.IsAvailable = true;
        }

        /// <summary>
        /// 通过网络设备构造
        /// </summary>
        public iAPCA(torlaRia.Main.Base.NetworkCommunicationSeting setting)
        {
            SocketCommSettings commSetting = new SocketCommSettings(System.Net.IPAddress.Parse(setting.IP), int.Parse(setting.Port), true);
            commSetting.SocketConnectTimeout = new TimeSpan(0, 0, 0, 0, ResponseDelayMs);
            DeviceInstance = new APC2Device(commSetting);
            this.SetConfiguration();
            this.IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof(torlaRia.Main.Instrument.iInstrumentApp.apcaInstrument); }
        }

        public override Image Image
        {
            get { return torlaRia.Properties.Resources.iAPC2; }
        }

        /// <summary>
        /// Reads model, serial number and version (the part after the space of "APC2 V1.02"); true
        /// when a serial number and a version were read. The device is closed afterwards.
        /// </summary>
        public override bool Update()
        {
            try
            {
                Model = DeviceInstance.GetDevType().Result;
                SerialNumber = DeviceInstance.GetSerialNumber().Result;
                if (string.IsNullOrEmpty(SerialNumber))
                {
                    return false;
                }
                var versionParts = DeviceInstance.GetVersion().Result.Split(' ');
                if (versionParts.Length == 2)
                {
                    this.Version.Text = versionParts[1].Replace("\0", "").Trim();
                }
                return !string.IsNullOrEmpty(this.Version.Text);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
            finally
            {
                this.DeviceInstance.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }

        public bool Close()
        {
            try
            {
                this.DeviceInstance.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
            return true;
        }

        public bool Open()
        {
            return DeviceInstance.Open();
        }

        public void SetConfiguration()
        {
            this.DeviceInstance.Policy.RequestTimeOut = RequestDelauMs;
            this.DeviceInstance.Policy.ReceiveIdleTimeOut = ReceiveDelayMs;
            this.DeviceInstance.Policy.TryCount = TryCount;
        }

        /// <summary>
        /// Whether the instrument at the network address is an APC2: its version text contains typeName.
        /// </summary>
        public bool IsNetwork(string typeName = "APC2")
        {
            try
            {
                var rVersion = DeviceInstance.GetVersion();
                return rVersion.IsCorrect && rVersion.Result.Contains(typeName);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
        }
    }
}
