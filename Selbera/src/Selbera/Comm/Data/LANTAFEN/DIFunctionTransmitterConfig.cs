/*
 * Holds transmitter channel settings. It derives from the channel base rather than the temperature
 * base, so it declares its own name, serial, wire and id. Its constructor sets only ClassName and
 * leaves ElectricalFunctionType as the base or the caller sets it.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionTransmitterConfig : DIFunctionChannelConfig
    {
        private string transmitterName;

        public string TransmitterName
        {
            get { return transmitterName; }
            set { transmitterName = value; }
        }

        private string transmitterSn;

        public string TransmitterSN
        {
            get { return transmitterSn; }
            set { transmitterSn = value; }
        }

        private byte wire = 0;

        public byte Wire
        {
            get { return wire; }
            set { wire = value; }
        }


        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public DIFunctionTransmitterConfig()
        {
            ClassName = "DIFunctionTransmitterConfig";
        }

        public override string GetChannelOtherParams()
        {
            // Uses the same layout as the thermistor string, with the wire first: wire,
            // transmitter name, serial, id. For example, "3,T1,SN2,8". Null strings become empty
            // fields.
            List<string> ss = new List<string>();
            ss.Add(Wire.ToString());
            ss.Add(TransmitterName);
            ss.Add(TransmitterSN);
            ss.Add(Id);
            return string.Join(",", ss);
        }
    }
}
