/*
 * Thermistor settings added to DIInstrument for protobuf-net: the thermistor type, three numeric
 * parameters and the wiring, which is two-wire by default.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    using ProtoBuf;
    using System;
    using Selbera.Comm.Devices.PCB.Task.Types;

    [Serializable, ProtoContract]
    public class DIInstrumentThermistor : DIInstrument
    {
        private ThermistorType _thermistorType;
        /// <summary>
        /// Three plain coefficients with no checks; they are stored and sent as given.
        /// </summary>
        private double _param1;
        private double _param2;
        private double _param3;
        /// <summary>
        /// Two wires is the value used until a caller or deserialization sets another.
        /// </summary>
        private Wire _wiredType = Wire.Two;

        /// <summary>
        /// All five members are required, so zero values are written too and survive a round trip.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public ThermistorType ThermistorType
        {
            get { return _thermistorType; }
            set { _thermistorType = value; }
        }

        [ProtoMember(2, IsRequired = true)]
        public double Param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }

         [ProtoMember(3, IsRequired = true)]
        public double Param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

         [ProtoMember(4, IsRequired = true)]
        public double Param3
        {
            get { return _param3; }
            set { _param3 = value; }
        }

         [ProtoMember(5, IsRequired = true)]
         public Wire WiredType
         {
             get { return _wiredType; }
             set { _wiredType = value; }
         }
    }
}
