/*
 * Settings for a switch with two contacts, added to DIInstrument for protobuf-net. Tags 1 to 8
 * describe the first contact: switch type, setpoint, deadband limits, setpoint bounds, category
 * and setpoint error. Tags 9 to 16 repeat that set for the second contact. Tags 17 to 19 give the
 * second contact its own resolution, input range and error specification, the last two as nested
 * DIRange and DITErrorDataInfo messages. Every property only wraps its field.
 */
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    using ProtoBuf;
    using System;
    using Selbera.Comm.Devices.PCB.Task.Types;

    [Serializable, ProtoContract]
    public class DIIstrumentDoubleContactSwitch : DIInstrument
    {
        /// <summary>
        /// No field has an initializer, so every number starts at 0, the enums at their zero value
        /// and the nested objects at null.
        /// </summary>
        private SwitchType _switchType;
        private double _firstSetpoint;
        private double _deadBandMax;
        private double _deadBandMin;
        private double _setpointLower;
        private double _setpointUpper;
        private SwitchCategory _switchCatgory;
        private double _setpointError;
        private SwitchType _secondSwitchType;
        private double _secondSetpoint;
        private double _secondDeadBandMax;
        private double _secondDeadBandMin;
        private double _secondSetpointLower;
        private double _secondSetpointUpper;
        private SwitchCategory _secondSwitchCatgory;
        private double _secondSetpointError;
        private double _secondResolution;
        private DIRange _secondInputInfo;
        private DITErrorDataInfo _secondErrorDataInfo;

        /// <summary>
        /// Only the two switch types are required; the other members are omitted when zero or null
        /// and read back with those same values.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public SwitchType SwitchType
        {
            get { return _switchType; }
            set { _switchType = value; }
        }

        /// <summary>
        /// Setpoint of the first contact; its deadband and bounds follow at tags 3 to 6.
        /// </summary>
        [ProtoMember(2)]
        public double FirstSetpoint
        {
            get { return _firstSetpoint; }
            set { _firstSetpoint = value; }
        }

        [ProtoMember(3)]
        public double DeadBandMax
        {
            get { return _deadBandMax; }
            set { _deadBandMax = value; }
        }

        [ProtoMember(4)]
        public double DeadBandMin
        {
            get { return _deadBandMin; }
            set { _deadBandMin = value; }
        }

        [ProtoMember(5)]
        public double SetpointLower
        {
            get { return _setpointLower; }
            set { _setpointLower = value; }
        }

        [ProtoMember(6)]
        public double SetpointUpper
        {
            get { return _setpointUpper; }
            set { _setpointUpper = value; }
        }

        [ProtoMember(7)]
        public SwitchCategory SwitchCatgory
        {
            get { return _switchCatgory; }
            set { _switchCatgory = value; }
        }

        [ProtoMember(8)]
        public double SetpointError
        {
            get { return _setpointError; }
            set { _setpointError = value; }
        }

        /// <summary>
        /// Starts the second contact's block, which mirrors tags 1 to 8 at tags 9 to 16 so the two
        /// contacts can be set independently.
        /// </summary>
        [ProtoMember(9, IsRequired = true)]
        public SwitchType SecondSwitchType
        {
            get { return _secondSwitchType; }
            set { _secondSwitchType = value; }
        }

        [ProtoMember(10)]
        public double SecondSetpoint
        {
            get { return _secondSetpoint; }
            set { _secondSetpoint = value; }
        }

        [ProtoMember(11)]
        public double SecondDeadBandMax
        {
            get { return _secondDeadBandMax; }
            set { _secondDeadBandMax = value; }
        }

        [ProtoMember(12)]
        public double SecondDeadBandMin
        {
            get { return _secondDeadBandMin; }
            set { _secondDeadBandMin = value; }
        }

        [ProtoMember(13)]
        public double SecondSetpointLower
        {
            get { return _secondSetpointLower; }
            set { _secondSetpointLower = value; }
        }

        [ProtoMember(14)]
        public double SecondSetpointUpper
        {
            get { return _secondSetpointUpper; }
            set { _secondSetpointUpper = value; }
        }

        [ProtoMember(15)]
        public SwitchCategory SecondSwitchCatgory
        {
            get { return _secondSwitchCatgory; }
            set { _secondSwitchCatgory = value; }
        }

        [ProtoMember(16)]
        public double SecondSetpointError
        {
            get { return _secondSetpointError; }
            set { _secondSetpointError = value; }
        }

        /// <summary>
        /// Only the second contact has resolution, input range and error fields in this class.
        /// </summary>
        [ProtoMember(17)]
        public double SecondResolution
        {
            get { return _secondResolution; }
            set { _secondResolution = value; }
        }

        /// <summary>
        /// A nested message; if left unset it stays null after a round trip, so readers must check
        /// it.
        /// </summary>
        [ProtoMember(18)]
        public DIRange SecondInputInfo
        {
            get { return _secondInputInfo; }
            set { _secondInputInfo = value; }
        }

        /// <summary>
        /// A full DITErrorDataInfo with its own tags, written as a nested message inside this one.
        /// </summary>
        [ProtoMember(19)]
        public DITErrorDataInfo SecondErrorDataInfo
        {
            get { return _secondErrorDataInfo; }
            set { _secondErrorDataInfo = value; }
        }
    }
}
