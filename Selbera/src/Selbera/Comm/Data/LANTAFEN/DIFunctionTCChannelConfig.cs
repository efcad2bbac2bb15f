/*
 * Holds thermocouple channel settings: cold-junction compensation type, fixed compensation value,
 * source channel name and an open-circuit detection flag. GetChannelOtherParams writes these
 * together with the inherited sensor name, serial and id as one comma-separated string.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionTCChannelConfig : DIFunctionTemperatureChannelConfig
    {
        private byte cjcType = 0;

        public byte CjcType
        {
            get { return cjcType; }
            set { cjcType = value; }
        }

        private float cjcValue;

        public float CJCFixedValue
        {
            get { return cjcValue; }
            set { cjcValue = value; }
        }

        private string cjcChName;

        public string CjcChannelName
        {
            get { return cjcChName; }
            set { cjcChName = value; }
        }


        private bool isOpenDetect;

        public bool IsOpenDetect
        {
            get { return isOpenDetect; }
            set { isOpenDetect = value; }
        }

        public DIFunctionTCChannelConfig()
        {
            ClassName = "DIFunctionTCChannelConfig";
            ElectricalFunctionType = (byte)Data.LANTAFEN.DIElectricalFunctionType.TC;
        }

        public override string GetChannelOtherParams()
        {
            // The order is: open-detect flag as 1 or 0, sensor name, serial, id, CJC type, fixed
            // value, CJC channel name. For example, "1,K1,SN9,3,0,23.5,CH2". Null strings become
            // empty fields.
            List<string> ss = new List<string>();
            ss.Add(IsOpenDetect ? "1" : "0");
            ss.Add(SensorName);
            ss.Add(SensorSN);
            ss.Add(Id);
            ss.Add(CjcType.ToString());
            // InvariantCulture always writes the decimal point as '.', so 23.5 cannot become
            // "23,5" and add an extra field to the comma-separated list.
            ss.Add(CJCFixedValue.ToString(CultureInfo.InvariantCulture));
            ss.Add(CjcChannelName);
            return string.Join(",", ss);
        }
    }
}
