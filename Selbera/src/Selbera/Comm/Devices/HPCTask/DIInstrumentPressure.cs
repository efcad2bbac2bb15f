/*
 * Defines the serializable pressure-instrument records: an abstract base adds a pressure type to
 * DIInstrument and passes every other constructor argument up to it. Four concrete classes here
 * (dial gauge, digital gauge, switch and transmitter) each fix their own InstrumentCategory in
 * their constructors. Each type has a short constructor that always uses a single repeat and
 * ProcessMode.NUpNDown, and a long one that takes repeats and stroke from the caller. The
 * parameterless constructors let protobuf-net build an empty object and then fill it through the
 * property setters, so any rule in a setter also applies when data is read back.
 */
using System;
using Selbera.Domain;
using ProtoBuf; 
using Selbera.Comm.Data.Common; 

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// ProtoInclude tags 201 to 206 tell protobuf-net which concrete subtype an encoded instance
    /// is; they must stay unique and unchanged, or data written earlier will no longer deserialize
    /// into the right class. Each subtype's members sit in their own nested message, so a subclass
    /// can reuse field number 1 without clashing with PressType.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(201,typeof(DIInstrumentPressureDialGauge))]
    [ProtoInclude(202,typeof(DIInstrumentPressureDigitialGauge))]
    [ProtoInclude(203,typeof(DIInstrumentPressureTransmitter))]
    [ProtoInclude(204,typeof(DIInstrumentPressureSwitch))]
    [ProtoInclude(205,typeof(DIInstrumentIPConverter))]
    [ProtoInclude(206,typeof(DIInstrumentValveOpening))]
    public abstract class DIInstrumentPressure:DIInstrument
    {
        /// <summary>
        /// An instance built by the parameterless constructor, or deserialized without this field,
        /// keeps DIPressureType.G.
        /// </summary>
        private DIPressureType _PressType=DIPressureType.G;
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it equals the default, so the
        /// reader always gets the sender's value rather than its own initializer.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public DIPressureType PressType
        {
            get { return _PressType; }
            set { _PressType = value; }
        }

        /// <summary>
        /// Used by protobuf-net and by callers that set properties afterwards; PressType stays G
        /// until assigned.
        /// </summary>
        public DIInstrumentPressure()
        { }

        /// <summary>
        /// Short form that forwards everything to DIInstrument with repeats fixed at 1 and stroke
        /// at NUpNDown. The subclasses below do not call it; their short constructors pass 1 and
        /// NUpNDown to the long form themselves.
        /// </summary>
        public DIInstrumentPressure(Guid id, InstrumentCategory category, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime,XferFunTypes xferFunType, float[] points, DIPressureType pType)
            : base(id, category, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, 1, ProcessMode.NUpNDown, points)
        {
            // Runs after the base constructor has finished, so DIInstrument's constructor body
            // never sees the new pressure type.
            PressType = pType;
        }

        /// <summary>
        /// Long form: repeats and stroke go to DIInstrument unchanged, with no checking at this
        /// level.
        /// </summary>
        public DIInstrumentPressure(Guid id, InstrumentCategory category, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, int repeats, ProcessMode stroke, float[] points, DIPressureType pType)
            : base(id, category, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, repeats, stroke, points)
        {
            PressType = pType;
        }

    }

    /// <summary>
    /// Dial Gauge
    /// </summary>
    [ProtoContract]
    public class DIInstrumentPressureDialGauge : DIInstrumentPressure
    {
        /// <summary>
        /// Scale division defaults to 0 and is stored as given; nothing here checks it against the
        /// range or the calibration points.
        /// </summary>
        private float _ScaleDivison=0;
        private ReadoutFormatType _ReadoutFormat=ReadoutFormatType.Value;
        private bool _TapEnable = false;

        /// <summary>
        /// Field numbers 1, 11 and 12 live in this subtype's own nested message, so they cannot
        /// collide with the base's field 1, and protobuf allows the gap between them.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public float ScaleDivision
        {
            get { return _ScaleDivison; }
            set { _ScaleDivison = value; }
        }

        [ProtoMember(11, IsRequired = true)]
        public ReadoutFormatType ReadoutFormat
        {
            get { return _ReadoutFormat; }
            set { _ReadoutFormat = value; }
        }

        [ProtoMember(12, IsRequired = true)]
        public bool TapEnable
        {
            get { return _TapEnable; }
            set { _TapEnable = value; }
        }

        public DIInstrumentPressureDialGauge()
        { }

        /// <summary>
        /// Fixes the category to PressureDialGauge and uses a single repeat with NUpNDown; the
        /// isTap argument ends up in TapEnable.
        /// </summary>
        public DIInstrumentPressureDialGauge(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, float[] points, DIPressureType pType, float scaleDivision, ReadoutFormatType readoutFormat,bool isTap)
            : base(id, InstrumentCategory.PressureDialGauge, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType,1, ProcessMode.NUpNDown, points, pType)
        {
            ScaleDivision = scaleDivision;
            ReadoutFormat = readoutFormat;
            TapEnable = isTap;
        }

        /// <summary>
        /// Same as the short form, but the caller's repeats and stroke go through unchanged.
        /// </summary>
        public DIInstrumentPressureDialGauge(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, int repeats, ProcessMode stroke, float[] points, DIPressureType pType, float scaleDivision, ReadoutFormatType readoutFormat,bool isTap)
            : base(id, InstrumentCategory.PressureDialGauge, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType,repeats,stroke, points, pType)
        {
            ScaleDivision = scaleDivision;
            ReadoutFormat = readoutFormat;
            TapEnable = isTap;
        }
    }

    /// <summary>
    /// Digital Gauge
    /// </summary>
    [ProtoContract]
    public class DIInstrumentPressureDigitialGauge : DIInstrumentPressure
    {
        /// <summary>
        /// Starts at 100. Because the setter below ignores values above 100, a constructor given
        /// such a value leaves this default in place.
        /// </summary>
        private ushort _AccuracyDividedPercent = 100;
        /// <summary>
        /// AccuracyRD holds 0.05 until a constructor or caller assigns it.
        /// </summary>
        private float _AccuracyRD = 0.05F;
        /// <summary>
        /// Resolution is not taken by either constructor, so it stays 0 unless set afterwards or
        /// read from serialized data.
        /// </summary>
        private float _Resolution = 0;

        [ProtoMember(1, IsRequired = true )]
        public ushort AccuracyDividedPercent
        {
            get { return _AccuracyDividedPercent; }
            set 
            {
                // Values above 100 are dropped silently and the previous value is kept. For
                // example, setting 150 on a new instance leaves 100, and setting 80 and then 150
                // leaves 80. A ushort is never negative, so only the upper bound rejects anything.
                // The same rule applies during deserialization, because protobuf-net assigns
                // through this setter.
                if (value >= 0 && value <= 100) _AccuracyDividedPercent = value; 
            }
        }
        [ProtoMember(2, IsRequired = true)]
        public float AccuracyRD
        {
            get { return _AccuracyRD; }
            set { _AccuracyRD = value; }
        }

        [ProtoMember(3, IsRequired = true)]
        public float Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }

        public DIInstrumentPressureDigitialGauge()
        { }

        /// <summary>
        /// Fixes the category to PressureDigitalGauge with a single repeat and NUpNDown;
        /// dividedPercent passes through the range-checked setter, so 101 and above are ignored.
        /// </summary>
        public DIInstrumentPressureDigitialGauge(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime,XferFunTypes xferFunType, float[] points, DIPressureType pType, ushort dividedPercent, float accuracyRD)
            : base(id, InstrumentCategory.PressureDigitalGauge, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType,1, ProcessMode.NUpNDown, points, pType)
        {
            AccuracyDividedPercent = dividedPercent;
            AccuracyRD = accuracyRD;
        }

        /// <summary>
        /// Long form of the digital gauge constructor; the caller's repeats and stroke go through
        /// unchanged, and the same range check applies to dividedPercent.
        /// </summary>
        public DIInstrumentPressureDigitialGauge(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, int repeats, ProcessMode stroke, float[] points, DIPressureType pType, ushort dividedPercent, float accuracyRD)
            : base(id, InstrumentCategory.PressureDigitalGauge, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, repeats, stroke, points, pType)
        {
            AccuracyDividedPercent = dividedPercent;
            AccuracyRD = accuracyRD;
        }
    }

    /// <summary>
    /// Pressure Switch
    /// </summary>
    [ProtoContract]
    public class DIInstrumentPressureSwitch : DIInstrumentPressure
    {
        /// <summary>
        /// SetPoint and SwitchType have no initializer, so a parameterless instance holds 0 and the
        /// enum's zero value.
        /// </summary>
        private float _SetPoint;
        private SwitchType _SwitchType;
        /// <summary>
        /// Both deadband limits start at 0, and neither constructor sets them; they change only
        /// through the properties or deserialization.
        /// </summary>
        private float _DeadbandMin=0;
        private float _DeadbandMax = 0;

        [ProtoMember(1, IsRequired = true )]
        public float SetPoint
        {
            get { return _SetPoint; }
            set { _SetPoint = value; }
        }
        [ProtoMember(2, IsRequired = true)]
        public SwitchType SwitchType
        {
            get { return _SwitchType; }
            set { _SwitchType = value; }
        }
        [ProtoMember(3, IsRequired = true)]
        public float DeadbandMin
        {
            get { return _DeadbandMin; }
            set { _DeadbandMin = value; }
        }

        [ProtoMember(4, IsRequired = true)]
        public float DeadbandMax
        {
            get { return _DeadbandMax; }
            set { _DeadbandMax = value; }
        }

        public DIInstrumentPressureSwitch()
        { }

        /// <summary>
        /// Fixes the category to PressureSwitch with a single repeat and NUpNDown; only the set
        /// point and switch type are taken, so the deadbands stay 0.
        /// </summary>
        public DIInstrumentPressureSwitch(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, float[] points, DIPressureType pType, float setPoint, SwitchType swType)
            : base(id, InstrumentCategory.PressureSwitch, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType,1, ProcessMode.NUpNDown, points, pType)
        {
            this.SwitchType = swType;
            SetPoint = setPoint;
        }

        /// <summary>
        /// Long form of the switch constructor with caller-supplied repeats and stroke; the
        /// deadbands still stay 0.
        /// </summary>
        public DIInstrumentPressureSwitch(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, int repeats, ProcessMode stroke, float[] points, DIPressureType pType, float setPoint, SwitchType swType)
            : base(id, InstrumentCategory.PressureSwitch, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, repeats, stroke, points, pType)
        {
            this.SwitchType = swType;
            SetPoint = setPoint;
        }
    }

    /// <summary>
    /// Pressure Transmitter
    /// </summary>
    [ProtoContract]
    public class DIInstrumentPressureTransmitter : DIInstrumentPressure
    {
        /// <summary>
        /// Defaults are Analog and AO; both constructors overwrite them, so the defaults matter
        /// only after the parameterless constructor or deserialization.
        /// </summary>
        private TransmitterTypes _TransmitterType = TransmitterTypes.Analog;
        private TransmitterProcessTypes _TransmitterPrpcessType = TransmitterProcessTypes.AO;

        [ProtoMember(1, IsRequired = true)]
        public TransmitterTypes TransmitterType
        {
            get { return _TransmitterType; }
            set { _TransmitterType = value; }
        }

        [ProtoMember(2, IsRequired = true)]
        public TransmitterProcessTypes TransmitterProcessType
        {
            get { return _TransmitterPrpcessType; }
            set { _TransmitterPrpcessType = value; }
        }

        public DIInstrumentPressureTransmitter()
        { }

        /// <summary>
        /// Fixes the category to PressureTransmitter with a single repeat and NUpNDown.
        /// </summary>
        public DIInstrumentPressureTransmitter(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, float[] points, DIPressureType pType, TransmitterTypes transmitterType, TransmitterProcessTypes processType)
            : base(id, InstrumentCategory.PressureTransmitter, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType,1, ProcessMode.NUpNDown, points, pType)
        {
            TransmitterType = transmitterType;
            TransmitterProcessType = processType;

        }

        /// <summary>
        /// Long form of the transmitter constructor; repeats and stroke come from the caller.
        /// </summary>
        public DIInstrumentPressureTransmitter(Guid id, TaskCreationFlags createFlag, string deviceId, string sn, string location, string notes, float accuracy, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFunType, int repeats, ProcessMode stroke, float[] points, DIPressureType pType, TransmitterTypes transmitterType, TransmitterProcessTypes processType)
            : base(id, InstrumentCategory.PressureTransmitter, createFlag, deviceId, sn, location, notes, accuracy, inputInfo, outputInfo, createTime, updateTime, xferFunType, repeats, stroke, points, pType)
        {
            TransmitterType = transmitterType;
            TransmitterProcessType = processType;

        }
    }
   
}
