/*
 * Thermocouple instrument settings added to DIInstrument for protobuf-net: the thermocouple type
 * (K by default), the cold-junction mode (Auto by default) and a fixed cold-junction value.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    using ProtoBuf;
    using System;
    using Selbera.Comm.Devices.PCB.Task.Types;

    [Serializable, ProtoContract]
    public class DIInstrumentTC : DIInstrument
    {
        private TCType _tCType = TCType.K;
        private CJCType _cJCType = CJCType.Auto;
        private double _fixedCJC = 0;

        /// <summary>
        /// IsRequired makes even a zero value be written, so it reads back as sent instead of
        /// reverting to the field default.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public TCType TCType
        {
            get { return _tCType; }
            set { _tCType = value; }
        }

         [ProtoMember(2, IsRequired = true)]
        public CJCType CJCType
        {
            get { return _cJCType; }
            set { _cJCType = value; }
        }

         [ProtoMember(3, IsRequired = true)]
         public double FixedCJC
        {
            get { return _fixedCJC; }
            set { _fixedCJC = value; }
        }
    }
}
