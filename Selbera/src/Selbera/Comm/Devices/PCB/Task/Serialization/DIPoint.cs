/*
 * Holds one test point as a protobuf-net contract: a set value with its display decimals, an id
 * and a validity flag. The ProtoInclude lets DIResultPoint objects travel wherever a DIPoint is
 * expected, carried as field 500, so that tag must stay clear of this class's own tags 1 to 4.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;

namespace Selbera.Comm.Devices.PCB.Task.Serialization
{
    [ProtoContract]
    [ProtoInclude(500, typeof(DIResultPoint))]
    public class DIPoint
    {


        private double _SetValue;
        [ProtoMember(1, IsRequired = true)]
        public double SetValue
        {
            get { return _SetValue; }
            set { _SetValue = value; }
        }


        private int _SetValueDecimals;
        [ProtoMember(2, IsRequired = true)]
        public int SetValueDecimals
        {
            get { return _SetValueDecimals; }
            set { _SetValueDecimals = value; }
        }

        private Guid _id;
        [ProtoMember(3, IsRequired = true)]
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// IsRequired writes false explicitly, so a point sent as invalid is not reset to true by
        /// this initializer when it is read back.
        /// </summary>
        private bool _isValid = true;
        [ProtoMember(4, IsRequired = true)]
        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }
        public DIPoint()
        {

        }

        public DIPoint(Guid id, bool isVaild, double refValue, int decimals)
        {
            this.Id = id;
            this.IsValid = isVaild;
            this.SetValue = refValue;
            this.SetValueDecimals = decimals;
        }
    }


}
