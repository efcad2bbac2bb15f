/*
 * Carries the digital gauge's members on top of the DIInstrument base, nested under base tag 103.
 * It holds a contact count and two contact values with lower and upper bounds, a scale interval
 * and an output enable flag. It also holds a second, Analog-prefixed set of range, transfer
 * function, error data and accuracy members with the same types as the base's OutputInfo,
 * XferFunction, ErrorDataInfo and Accuracy.
 */
using System;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
    [global::ProtoBuf.ProtoContract]
    public class DIInstrumentDigitGauge : DIInstrument
    {
        /// <summary>
        /// Members 1 to 9 are required and written even at their default values. The contact bounds
        /// under tags 10 to 13 are optional and left out when zero, which still reads back as zero
        /// since those fields have no initializer.
        /// </summary>
        private int _contactCount = 0;
        private double _firstContact;
        private double _secondContact;

        /// <summary>
        /// These four references have no initializer, so they start null on a new instance and stay
        /// null after reading data that lacks their tags.
        /// </summary>
        private DIRange _analogOutputInfo;
        private DIXferFunction _analogXferFunction;
        private DITErrorDataInfo _analogErrorDataInfo;
        private String _analogAccuracy;

        private bool _isOutEnable;

        /// <summary>
        /// ScaleInterval starts at 1 but, unlike in the two thermometer types, is required here, so
        /// a zero is written and reads back as zero.
        /// </summary>
        private double _scaleInterval = 1;
        private double _firstContactLower;
        private double _firstContactUpper;
        private double _secondContactLower;
        private double _secondContactUpper;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int ContactCount
        {
            get { return _contactCount; }
            set { _contactCount = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public double FirstContact
        {
            get { return _firstContact; }
            set { _firstContact = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
        public double SecondContact
        {
            get { return _secondContact; }
            set { _secondContact = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
        public DIRange AnalogOutputInfo
        {
            get { return _analogOutputInfo; }
            set { _analogOutputInfo = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public DIXferFunction AnalogXferFunction
        {
            get { return _analogXferFunction; }
            set { _analogXferFunction = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true)]
        public DITErrorDataInfo AnalogErrorDataInfo
        {
            get { return _analogErrorDataInfo; }
            set { _analogErrorDataInfo = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true)]
        public String AnalogAccuracy
        {
            get { return _analogAccuracy; }
            set { _analogAccuracy = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true)]
        public double ScaleInterval
        {
            get { return _scaleInterval; }
            set { _scaleInterval = value; }
        }

        /// <summary>
        /// IsOutEnable's field is declared before ScaleInterval's, yet it is serialized under tag
        /// 9, after ScaleInterval's tag 8; only the tag numbers fix the wire layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true)]
        public bool IsOutEnable
        {
            get { return _isOutEnable; }
            set { _isOutEnable = value; }
        }

        [global::ProtoBuf.ProtoMember(10)]
        public double FirstContactLower
        {
            get { return _firstContactLower; }
            set { _firstContactLower = value; }
        }

        [global::ProtoBuf.ProtoMember(11)]
        public double FirstContactUpper
        {
            get { return _firstContactUpper; }
            set { _firstContactUpper = value; }
        }

        [global::ProtoBuf.ProtoMember(12)]
        public double SecondContactLower
        {
            get { return _secondContactLower; }
            set { _secondContactLower = value; }
        }

        [global::ProtoBuf.ProtoMember(13)]
        public double SecondContactUpper
        {
            get { return _secondContactUpper; }
            set { _secondContactUpper = value; }
        }
    }
}
