/*
 * Defines the serialized base record shared by every instrument type. It holds common identity,
 * description, range, transfer function, error and timing data, which protobuf-net writes under
 * tags 1 to 17. Each concrete subtype's own members are nested under the tag its ProtoInclude
 * gives it. When another message holds a member typed as the abstract DIInstrument, the tag found
 * in the stream decides which concrete class is read back. The class holds only state with plain
 * get and set accessors, so no call order is needed.
 */
using System;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    // Each subtype tag is part of the wire format, because stored or transmitted data names its
    // concrete class by this number. Changing or reusing a tag makes existing data decode as the
    // wrong type or fail. A new subtype needs a fresh number that also stays clear of the base
    // member tags 1 to 17.
    [global::ProtoBuf.ProtoInclude(100, typeof(DIInstrumentTransmitter))]                            // Transmitter
    [global::ProtoBuf.ProtoInclude(101, typeof(DIInstrumentGauge))]                                  // Gauge
    [global::ProtoBuf.ProtoInclude(102, typeof(DIInstrumentBimetallicThermometer))]                  // Bimetallic Thermometer
    [global::ProtoBuf.ProtoInclude(103, typeof(DIInstrumentDigitGauge))]                             // DigitGauge
    [global::ProtoBuf.ProtoInclude(104, typeof(DIInstrumentRTD))]                                    // RTD
    [global::ProtoBuf.ProtoInclude(105, typeof(DIInstrumentTC))]                                     // TC
    [global::ProtoBuf.ProtoInclude(106, typeof(DIInstrumentThermistor))]                             // Thermistor
    [global::ProtoBuf.ProtoInclude(107, typeof(DIInstrumentSurface))]                                // Surface
    [global::ProtoBuf.ProtoInclude(108, typeof(DIInstrumentSwitch))]                                 // Switch
    [global::ProtoBuf.ProtoInclude(109, typeof(DIInstrumentFilledSystemThermometer))]                // FilledSystemThermometer
    [global::ProtoBuf.ProtoInclude(110, typeof(DIInstrumentTemperatureController))]                     // TemperatureController
    [global::ProtoBuf.ProtoInclude(111, typeof(DIInstrumentThermometersForTransformerWindings))]                         // ThermometersForTransformerWindings
    [global::ProtoBuf.ProtoInclude(112,typeof(DIIstrumentDoubleContactSwitch))]       // DoubleContactSwitch
    [global::ProtoBuf.ProtoInclude(113, typeof(DIInstrumentRTDDialGauge))] 
    [global::ProtoBuf.ProtoContract]
    public abstract class DIInstrument
    {
        private Guid _id;

        /// <summary>
        /// Name, SN, Location and Owner start as empty strings on a new instance, while Note starts
        /// null; the setters store null as given.
        /// </summary>
        private String _name = String.Empty;
        private String _sn = String.Empty;
        private String _location = String.Empty;
        private String _owner = String.Empty;
        private String _note;

        private InstrumentCategory _category;

        private DIRange _inputInfo;
        private DIRange _outputInfo;

        private DIXferFunction _xferFunction;
        private String _accuracy;
        private DITErrorDataInfo _errorDataInfo;

        private DateTime _createTime;
        private DateTime _updateTime;

        private bool _isExecuted = false;

        /// <summary>
        /// Resolution starts at 0.1. Because its member is required, a stored zero is written and
        /// comes back as zero; the 0.1 survives only when the field is absent from the data being
        /// read.
        /// </summary>
        private double _resolution = 0.1;
        private CreationFlag _creationFlag;

        /// <summary>
        /// IsRequired makes protobuf-net write this member even when it holds its type's default
        /// value. Optional members such as Name are left out of the output in that case.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2)]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::ProtoBuf.ProtoMember(3)]
        public String SN
        {
            // Returns an empty string in place of null, so readers of SN never get null even after
            // the setter stored one.
            get { return _sn == null ? String.Empty : _sn; }
            set { _sn = value; }
        }

        [global::ProtoBuf.ProtoMember(4)]
        public String Location
        {
            get { return _location; }
            set { _location = value; }
        }

        [global::ProtoBuf.ProtoMember(5)]
        public String Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        [global::ProtoBuf.ProtoMember(6)]
        public String Note
        {
            get { return _note; }
            set { _note = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true)]
        public InstrumentCategory Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// InputInfo and OutputInfo share the DIRange type and differ only by tag, 8 versus 9, so
        /// swapping the tags would swap the two ranges in any stored data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]
        public DIRange InputInfo
        {
            get { return _inputInfo; }
            set { _inputInfo = value; }
        }

        [global::ProtoBuf.ProtoMember(9)]
        public DIRange OutputInfo
        {
            get { return _outputInfo; }
            set { _outputInfo = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true)]
        public DIXferFunction XferFunction
        {
            get { return _xferFunction; }
            set { _xferFunction = value; }
        }

        [global::ProtoBuf.ProtoMember(11)]
        public String Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        [global::ProtoBuf.ProtoMember(12)]
        public DITErrorDataInfo ErrorDataInfo
        {
            get { return _errorDataInfo; }
            set { _errorDataInfo = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = true)]
        public DateTime CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = true)]
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }

        [global::ProtoBuf.ProtoMember(15)]
        public Boolean IsExecuted
        {
            get { return _isExecuted; }
            set { _isExecuted = value; }
        }

        [global::ProtoBuf.ProtoMember(16, IsRequired = true)]
        public CreationFlag CreationFlag
        {
            get { return _creationFlag; }
            set { _creationFlag = value; }
        }

        [global::ProtoBuf.ProtoMember(17, IsRequired = true)]
        public double Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }
    }
}
