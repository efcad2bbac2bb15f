/*
 * Adds to TCStandardSensor a GEA array of doubles under tag 3, which stays null until it is
 * assigned or deserialized.
 */
using ProtoBuf;
using System.Xml.Serialization;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class TCBStandardSensor : TCStandardSensor
    {
        public TCBStandardSensor() { }
        private double[] _gEA;
        [ProtoMember(3)]
        public double[] GEA
        {
            get { return _gEA; }
            set { _gEA = value; }
        }

    }
}
