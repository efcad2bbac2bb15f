/*
 * Holds a switch instrument's settings as a protobuf-net contract that extends DIInstrument with
 * eight numbered fields. Each property only reads or writes its private backing field and does no
 * checks, so nothing here keeps DeadBandMin at or below DeadBandMax, or SetpointLower at or below
 * SetpointUpper. Tags 1 to 8 are the wire identity, so renumbering or reusing one breaks reading
 * of data already saved.
 */
using System;
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.ATC.Task.Types;

namespace ATC.Documenting.Serialization.DIInstruments
{
    /// <summary>
    /// 开关执行器Instrument类
    /// </summary>
    [ProtoContract]
    public class DIInstrumentSwitch : DIInstrument
    {
        /// <summary>
        /// 开关量类型（必选，例：PC66A-OD显示表才有）
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public SwitchType SwitchType
        {
            // SwitchType is IsRequired, so protobuf-net writes it even when it holds the enum's
            // default value. The other fields here have no IsRequired, so a default value may be
            // left off the wire and a reader then receives the default.
            get
            {
                return this._switchType;
            }
            set
            {
                this._switchType = value;
            }
        }
        /// <summary>
        /// 开关量设定点值
        /// </summary>
        [ProtoMember(2)]
        public Double SetPoint
        {
            get
            {
                return this._setPoint;
            }
            set
            {
                this._setPoint = value;
            }
        }
        /// <summary>
        /// 回差最大值
        /// </summary>
        [ProtoMember(3)]
        public Double DeadBandMax
        {
            get
            {
                return this._deadBandMax;
            }
            set
            {
                this._deadBandMax = value;
            }
        }
        /// <summary>
        /// 回差最小值
        /// </summary>
        [ProtoMember(4)]
        public Double DeadBandMin
        {
            get
            {
                return this._deadBandMin;
            }
            set
            {
                this._deadBandMin = value;
            }
        }
        /// <summary>
        /// 设定点精度（区间下限）
        /// </summary>
        [ProtoMember(5)]
        public Double SetpointLower
        {
            get
            {
                return this._setpointLower;
            }
            set
            {
                this._setpointLower = value;
            }
        }
        /// <summary>
        /// 设定点精度（区间上限）
        /// </summary>
        [ProtoMember(6)]
        public Double SetpointUpper
        {
            get
            {
                return this._setpointUpper;
            }
            set
            {
                this._setpointUpper = value;
            }
        }
      
        /// <summary>
        /// 开关类别（例：PC62A-ES温度开关类，有才有）
        /// </summary>
        [ProtoMember(7)]
        public SwitchCategory SwitchCategory
        {
            get
            {
                return this._switchCategory;
            }
            set
            {
                this._switchCategory = value;
            }
        }


        /// <summary>
        /// 精度误差
        /// </summary>
        [ProtoMember(8)]
        public Double SetpointError
        {
            get
            {
                return this._setpointError;
            }
            set
            {
                this._setpointError = value;
            }
        }

        /// <summary>
        /// The backing fields have no initializers, so they start at zero for the doubles and at
        /// the default enum values. A reader gets these same values for any field missing from the
        /// stream.
        /// </summary>
        private SwitchType _switchType;
        private Double _setPoint;
        private Double _deadBandMax;
        private Double _deadBandMin;
        private Double _setpointLower;
        private Double _setpointUpper;
       
        private SwitchCategory _switchCategory;
        private Double _setpointError;
    }
}
