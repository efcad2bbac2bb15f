/*
 * Abstract base for the RTD, thermocouple and thermistor channel settings. It holds the sensor
 * name, serial number and id, which each subclass writes after its own leading field.
 */
namespace Selbera.Comm.Data.LANTAFEN
{
    public abstract class DIFunctionTemperatureChannelConfig : DIFunctionChannelConfig
    {
        private string sensorName;

        public string SensorName
        {
            get { return sensorName; }
            set { sensorName = value; }
        }

        private string sensorSn;

        public string SensorSN
        {
            get { return sensorSn; }
            set { sensorSn = value; }
        }

        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Sets nothing, so each subclass constructor assigns ClassName and, where needed,
        /// ElectricalFunctionType.
        /// </summary>
        protected DIFunctionTemperatureChannelConfig()
        {
        }
    }
}
