/*
 * Describes a measurement range for one IO type: lower and upper values, resolution, digit and
 * decimal counts and a unit, serialized with protobuf-net. The parameterless constructor keeps the
 * defaults 0.001, 6 and 4 for resolution, digits and decimals. The full constructor overwrites
 * every member.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization
{
    [ProtoContract]//序列化属性
    public class DIRange
    {
        private IOType _type;
        [ProtoMember(1, IsRequired = true)]
        public IOType Type
        {
            get
            {
                return _type;
            }
            // The setter is private, so only the full constructor and deserialization assign the
            // type.
            private set
            {
                _type = value;
            }
        }

        private double _resolution = 0.001;
        [ProtoMember(2, IsRequired = true)]
        public double Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        private int _digits = 6;
        [ProtoMember(3, IsRequired = true)]
        public int Digits
        {
            get { return _digits; }
            set { _digits = value; }
        }

        private int _decimals = 4;
        [ProtoMember(4, IsRequired = true)]
        public int Decimals
        {
            get { return _decimals; }
            set { _decimals = value; }
        }


        private double _lrv;
        [ProtoMember(5, IsRequired = true)]
        public double Lrv
        {
            get { return _lrv; }
            set { _lrv = value; }
        }

        private double _urv;
        [ProtoMember(6, IsRequired = true)]
        public double Urv
        {
            get { return _urv; }
            set { _urv = value; }
        }

        /// <summary>
        /// The unit is a nested DIUnit message and stays null after the parameterless constructor
        /// until it is set or read.
        /// </summary>
        private DIUnit _unit;

        [ProtoMember(7, IsRequired = true)]
        public DIUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public DIRange()
        {

        }

        /// <summary>
        /// Parameters come as decimals then digits, the reverse of their tag order; both are int,
        /// so a call that swaps them still compiles.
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
