using System;

namespace Selbera.Comm.Devices.Data
{
    /// <summary>
    /// A calibration time entry of the device: the reply text and the date/time read from it.
    /// </summary>
    public class SystemCalbrationTimeInfo
    {
        public string Value { get; set; }
        public DateTime DateTime { get; set; }
    }

    [Serializable]
    public enum StartupLogosModel
    {
        TelveriaPictrue,
        ConSTPictrue
    }
}
