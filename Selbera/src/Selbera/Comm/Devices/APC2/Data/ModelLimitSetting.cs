/*
 * Holds the per-model limit setting read from the controller: a device model, an enable flag and
 * lower and upper bounds. Parse turns the first reply string into an instance. The NaN property
 * supplies the disabled value with NaN bounds, used whenever a reply cannot be read.
 */
using System;
using Common = Selbera.Comm.Data.Common;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Data.Common.ChartData;

namespace Selbera.Comm.Devices.APC2.Data
{
#region //
    public class ModelLimitSetting
    {
        private DeviceModelEnum deviceModel;
        private bool enable;
        private double lowerValue;
        private double upperValue;

        /// <summary>
        /// Defaults to ConST811A_7M, disabled, with NaN bounds; the NaN property builds its value
        /// from this constructor.
        /// </summary>
        public ModelLimitSetting()
        {
            deviceModel = DeviceModelEnum.ConST811A_7M;
            enable = false;
            lowerValue = double.NaN;
            upperValue = double.NaN;
        }

        public ModelLimitSetting(DeviceModelEnum model, bool isOpen,
            double lowValue, double upValue)
        {
            deviceModel = model;
            enable = isOpen;
            lowerValue = lowValue;
            upperValue = upValue;
        }

        /// <summary>
        /// The order APC2Base uses: flag, bounds, then the model.
        /// </summary>
        public ModelLimitSetting(bool isOpen, double lowValue, double upValue, DeviceModelEnum model)
            : this(model, isOpen, lowValue, upValue)
        {
        }

        /// <summary>
        /// A setting that could not be read: disabled, both bounds NaN.
        /// </summary>
        public static ModelLimitSetting NaN
        {
            // Builds a new instance on each read, so a caller that changes the returned object
            // does not affect later NaN values.
            get { return new ModelLimitSetting(); }
        }

        /// <summary>
        /// "&lt;model&gt;,&lt;0|1&gt;,&lt;lower&gt;,&lt;upper&gt;" (DIAGnostic:CONTroller:MODUlelimit?).
        /// </summary>
        public static bool Parse(string[] returnValue, out ModelLimitSetting result)
        {
            // Set first so that every return path leaves a value; on failure the caller gets the
            // disabled NaN setting.
            result = NaN;
            // Only returnValue[0] is read, and a null or empty array throws before any check runs.
            string[] fields = returnValue[0].Split(',');
            int model;
            double low, up;
            // Fails on fewer than four fields, a non-integer model, a model number not defined in
            // DeviceModelEnum, or a bound that ICStringToDouble rejects. Fields after the fourth
            // are ignored.
            if (fields.Length < 4 || !int.TryParse(fields[0].Trim(), out model) || !Enum.IsDefined(typeof(DeviceModelEnum), model)
                || !Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[2].Trim(), out low) || !Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[3].Trim(), out up))
                return false;
            // Enable is true only when the second field trims to exactly "1". Any other text gives
            // false rather than failing, so "<model>,yes,-5,100" parses with Enable false and
            // bounds -5 and 100.
            result = new ModelLimitSetting((DeviceModelEnum)model, fields[1].Trim() == "1", low, up);
            return true;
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
