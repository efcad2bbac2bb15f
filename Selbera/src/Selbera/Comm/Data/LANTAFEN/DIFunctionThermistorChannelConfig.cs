/*
 * Holds the settings of a thermistor channel. The constructor tags it with electrical function
 * byte 4, and its extra parameters are the wire count followed by the inherited sensor name,
 * serial and id.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionThermistorChannelConfig : DIFunctionTemperatureChannelConfig
    {
        private byte wire = 0;

        public byte Wire
        {
            get { return wire; }
            set { wire = value; }
        }

        public DIFunctionThermistorChannelConfig()
        {
            ClassName = "DIFunctionThermistorChannelConfig";
            ElectricalFunctionType = (byte)Data.LANTAFEN.DIElectricalFunctionType.Thermistor;
        }

        public override string GetChannelOtherParams()
        {
            // Gives four fields; for example, wire 2, "NTC", "A1", "5" give "2,NTC,A1,5". A null
            // sensor name leaves an empty second field.
            List<string> ss = new List<string>();
            ss.Add(Wire.ToString());
            ss.Add(SensorName);
            ss.Add(SensorSN);
            ss.Add(Id);
            return string.Join(",", ss);
        }
    }
}
