using Common = Selbera.Comm.Data.Common;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Data.Common.ChartData;

namespace Selbera.Comm.Devices.APC2.Data
{
#region //
    /// <summary>
    /// Lower and upper limit for one device model, with an on/off flag.
    /// </summary>
    public class ModelLimitSetting
    {
        private DeviceModelEnum deviceModel;
        private bool enable;
        private double lowerValue;
        private double upperValue;

        /// <summary>
        /// Default is disabled with both bounds NaN. Any comparison against them is false until
        /// real bounds are set.
        /// </summary>
        public ModelLimitSetting()
        {
            deviceModel = DeviceModelEnum.ConST811A_7M;
            enable = false;
            lowerValue = double.NaN;
            upperValue = double.NaN;
        }

        /// <summary>
        /// Bounds are stored as given. A lowValue above upValue is not rejected.
        /// </summary>
        public ModelLimitSetting(DeviceModelEnum model, bool isOpen,
            double lowValue, double upValue)
        {
            deviceModel = model;
            enable = isOpen;
            lowerValue = lowValue;
            upperValue = upValue;
        }

        public DeviceModelEnum DeviceModel
        {
            get { return deviceModel; }
            set { deviceModel = value; }
        }
        
        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        public double LowerValue
        {
            get { return lowerValue; }
            set { lowerValue = value; }
        }

        public double UpperValue
        {
            get { return upperValue; }
            set { upperValue = value; }
        }
    }
    #endregion
}
