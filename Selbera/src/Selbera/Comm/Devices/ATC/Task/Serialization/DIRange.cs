/*
 * Describes a numeric range as a protobuf-net contract: an IOType, the Lrv and Urv bounds, a
 * DIUnit, and display settings for resolution, digits and decimals. Every member is marked
 * IsRequired, so protobuf-net writes it even when it holds its default value.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using Selbera.Comm.Devices.ATC.Task.Types;

namespace Selbera.Comm.Devices.ATC.Task.Serialization
{
    [ProtoContract]
    public class DIRange
    {
        [ProtoMember(1, IsRequired = true)]
        public IOType Type
        {
            get { return _type; }
            // The setter is private, so outside the constructor only deserialization or reflection
            // can assign Type.
            private set { _type = value; }
        }
        private IOType _type;

        [ProtoMember(2, IsRequired = true)]
        public double Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }
        /// <summary>
        /// Resolution 0.001, Digits 6 and Decimals 4 are the starting values for an instance built
        /// with the parameterless constructor.
        /// </summary>
        private double _resolution = 0.001;

        [ProtoMember(3, IsRequired = true)]
        public int Digits
        {
            get { return _digits; }
            set { _digits = value; }
        }
        private int _digits = 6;

        [ProtoMember(4, IsRequired = true)]
        public int Decimals
        {
            get { return _decimals; }
            set { _decimals = value; }
        }
        private int _decimals = 4;

        [ProtoMember(5, IsRequired = true)]
        public double Lrv
        {
            get { return _lrv; }
            set { _lrv = value; }
        }
        private double _lrv;

        [ProtoMember(6, IsRequired = true)]
        public double Urv
        {
            get { return _urv; }
            set { _urv = value; }
        }
        private double _urv;

        [ProtoMember(7, IsRequired = true)]
        public DIUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        private DIUnit _unit;

        public DIRange()
        {
        }

        /// <summary>
        /// The parameter order differs from the property order: decimals comes before digits, then
        /// resolution, so callers must pass them in that sequence.
        /// </summary>
        public DIRange(IOType iotype, double lrv, double urv, int decimals, int digits, double resolution, DIUnit unit)
        {
            this.Type = iotype;
            this.Resolution = resolution;
            this.Lrv = lrv;
            this.Urv = urv;
            this.Unit = unit;
            this.Digits = digits;
            this.Decimals = decimals;
        }
    }
}
