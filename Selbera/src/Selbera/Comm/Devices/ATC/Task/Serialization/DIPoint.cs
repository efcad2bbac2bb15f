using System;
using Newtonsoft.Json;
using ProtoBuf;
using Selbera.Comm.Devices.ATC.Task.Types;

namespace Selbera.Comm.Devices.ATC.Task.Serialization
{
    /// <summary>
    /// protobuf-net contract; field numbers 1 to 4 and include tag 500 are part of the stored
    /// format, so none may be renumbered or reused.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(500, typeof(Serialization.DIResults.DIResultPoint))]
    public class DIPoint
    {
        /// <summary>
        /// Gets or sets the set value.
        /// </summary>
        /// <value>
        /// The set value.
        /// </value>
        [ProtoMember(1, IsRequired = true)]
        public double SetValue
        {
            get
            {
                return _SetValue;
            }
            set
            {
                _SetValue = value;
            }
        }
        private double _SetValue;

        /// <summary>
        /// The set value decimals
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public int SetValueDecimals
        {
            get
            {
                return _SetValueDecimals;
            }
            set
            {
                _SetValueDecimals = value;
            }
        }

        /// <summary>
        /// Number of decimals used to show SetValue; the value itself keeps full double precision.
        /// </summary>
        private int _SetValueDecimals;

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [ProtoMember(3, IsRequired = true)]
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        private Guid _id;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        [ProtoMember(4, IsRequired = true)]
        public Boolean IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
            }
        }
        /// <summary>
        /// New points start valid, so a point built with the parameterless constructor is counted
        /// unless it is cleared.
        /// </summary>
        private Boolean _isValid = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DIPoint"/> class.
        /// </summary>
        public DIPoint()
        {
        }

        public DIPoint(Guid id, Boolean isVaild, double refValue, int decimals)
        {
            this.Id = id;
            this.IsValid = isVaild;
            this.SetValue = refValue;
            this.SetValueDecimals = decimals;
        }
    }
}
