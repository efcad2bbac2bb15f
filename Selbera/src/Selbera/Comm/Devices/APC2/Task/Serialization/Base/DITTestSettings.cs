/*
 * Describes how a device test is set up and lets it be stored with protobuf-net. DITTestInfo is
 * the root: it carries the indication and contact enable flags, the contact wire type, the
 * auto-zero flag, one process setting and a list of contact settings. The process setting is typed
 * as DITProcessTestSettings, which holds the shared repeat, stroke, reading and timing values and
 * the test point list, and its ProtoInclude tags let a stored object come back as the subclass for
 * dial gauges, transmitters, supplied instruments, barometers or digital barometers. Each subclass
 * numbers its own members from 1 in its own scope, so they never clash with the base members.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.IO.Ports;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// Barometer variant adds a temperature-coefficient switch and value; its constructor takes
    /// them between the dwell time and the reading interval, unlike the transmitter, supplied and
    /// digital barometer variants, which append their own values after the test points.
    /// </summary>
    [ProtoContract]
    public class DITBarometerProcessTestSettings : DITProcessTestSettings
    {
        /// <summary>
        /// Members 1 and 2 here live inside the nested message under base tag 603, so they do not
        /// clash with the base's Repeats and ProcessMode, which also use 1 and 2.
        /// </summary>
        private bool _tempCoeffEnable;

        [ProtoMember(1)]
        public bool TempCoeffEnable
        {
            get { return _tempCoeffEnable; }
            set { _tempCoeffEnable = value; }
        }
        private double _tempCoefficient;

        [ProtoMember(2)]
        public double TempCoefficient
        {
            get { return _tempCoefficient; }
            set { _tempCoefficient = value; }
        }

        /// <summary>
        /// Parameterless constructor lets protobuf-net create the object before filling members;
        /// the base defaults of one repeat, one reading and NUpNDown then stay for anything the
        /// data lacks.
        /// </summary>
        public DITBarometerProcessTestSettings()
        {
        }

        public DITBarometerProcessTestSettings(UInt16 repeats, DIStroke processMode, UInt16 readingTimes,
            UInt16 dwellTimeSeconds, bool tempCoeffEnable, double tempCoeff, UInt16 readingIntervalSeconds, List<DITPoint> testPoints)
            : base(repeats, processMode, readingTimes, dwellTimeSeconds, readingIntervalSeconds, testPoints)
        {
            TempCoeffEnable = tempCoeffEnable;
            TempCoefficient = tempCoeff;
        }
    }

    /// <summary>
    /// One contact check made of a slew rate and lower and upper contact points, kept exactly as
    /// given; nothing checks that lower is below upper.
    /// </summary>
    [ProtoContract]
    public class DITContactTestSettings
    {
        private double _slewRate;

        [ProtoMember(1)]
        public double SlewRate
        {
            get { return _slewRate; }
            set { _slewRate = value; }
        }
        private double _contactPointLower;

        [ProtoMember(2)]
        public double ContactPointLower
        {
            get { return _contactPointLower; }
            set { _contactPointLower = value; }
        }
        private double _contactPointUpper;

        [ProtoMember(3)]
        public double ContactPointUpper
        {
            get { return _contactPointUpper; }
            set { _contactPointUpper = value; }
        }

        public DITContactTestSettings()
        {
        }

        public DITContactTestSettings(double slewRate, double lower, double upper)
        {
            SlewRate = slewRate;
            ContactPointLower = lower;
            ContactPointUpper = upper;
        }
    }

    [ProtoContract]
    public class DITDialGaugeProcessTestSettings : DITProcessTestSettings
    {
        /// <summary>
        /// Defaults to Value readout with tap off, so a dial gauge record without these fields
        /// reads back that way.
        /// </summary>
        private ReadoutFormatType _readoutFormat = ReadoutFormatType.Value;

        [ProtoMember(1)]
        public ReadoutFormatType ReadoutFormat
        {
            get { return _readoutFormat; }
            set { _readoutFormat = value; }
        }
        private bool _tapEnable = false;

        [ProtoMember(2)]
        public bool TapEnable
        {
            get { return _tapEnable; }
            set { _tapEnable = value; }
        }

        public DITDialGaugeProcessTestSettings()
        {
        }

        /// <summary>
        /// As in the barometer constructor, its own values sit before readingIntervalSeconds, so
        /// positional calls must follow this order rather than the base constructor's.
        /// </summary>
        public DITDialGaugeProcessTestSettings(UInt16 repeats, DIStroke processMode, UInt16 readingTimes,
            UInt16 dwellTimeSeconds, ReadoutFormatType readoutFormat, bool tapEnable, UInt16 readingIntervalSeconds, List<DITPoint> testPoints)
            : base(repeats, processMode, readingTimes, dwellTimeSeconds, readingIntervalSeconds, testPoints)
        {
            ReadoutFormat = readoutFormat;
            TapEnable = tapEnable;
        }

    }

    /// <summary>
    /// Digital barometer variant stores the running supply and the serial link settings, using the
    /// System.IO.Ports Parity and StopBits enums; BaudRate and DataBits are plain ints with no
    /// range check.
    /// </summary>
    [ProtoContract]
    public class DITDigitalBarometerProcessTestSettings : DITProcessTestSettings
    {
        private SupplyType _runningSupplyType;

        [ProtoMember(1)]
        public SupplyType RunningSupplyType
        {
            get { return _runningSupplyType; }
            set { _runningSupplyType = value; }
        }
        private double _runningSupplyValue;

        [ProtoMember(2)]
        public double RunningSupplyValue
        {
            get { return _runningSupplyValue; }
            set { _runningSupplyValue = value; }
        }
        private DigitalBarometerCommType _commType;

        [ProtoMember(3)]
        public DigitalBarometerCommType CommType
        {
            get { return _commType; }
            set { _commType = value; }
        }
        private int _baudRate;

        [ProtoMember(4)]
        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }
        private Parity _parity;

        [ProtoMember(5)]
        public Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }
        private int _dataBits;

        [ProtoMember(6)]
        public int DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }
        private StopBits _stopBits;

        [ProtoMember(7)]
        public StopBits StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }

        public DITDigitalBarometerProcessTestSettings() { }
        /// <summary>
        /// The bandRate argument goes to BaudRate. Device values come after the test points, with
        /// the supply type and value last even though they are stored first as members 1 and 2.
        /// </summary>
        public DITDigitalBarometerProcessTestSettings(UInt16 repeats, DIStroke processMode, UInt16 readingTimes,
            UInt16 dwellTimeSeconds, UInt16 readingIntervalSeconds, List<DITPoint> testPoints,
            DigitalBarometerCommType commType, int bandRate, Parity parity, int dataBits, StopBits stopBits, SupplyType supplyType, double supplyValue)
            : base(repeats, processMode, readingTimes, dwellTimeSeconds, readingIntervalSeconds, testPoints)
        {
            RunningSupplyType = supplyType;
            RunningSupplyValue = supplyValue;
            CommType = commType;
            BaudRate = bandRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
        }
    }

    /// <summary>
    /// Base process settings. Subtype tags 600 to 604 sit well above base member numbers 1 to 6;
    /// changing any tag or member number would stop settings stored earlier from reading back as
    /// the right type and values.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(600, typeof(DITDialGaugeProcessTestSettings))]
    [ProtoInclude(601, typeof(DITTransmitterProcessTestSettings))]
    [ProtoInclude(602, typeof(DITWithSupplyProcessTestSettings))]
    [ProtoInclude(603, typeof(DITBarometerProcessTestSettings))]
    [ProtoInclude(604, typeof(DITDigitalBarometerProcessTestSettings))]
    public class DITProcessTestSettings
    {
        /// <summary>
        /// Initializers give one repeat, the NUpNDown stroke and one reading per point, while dwell
        /// and interval default to 0 seconds.
        /// </summary>
        private UInt16 _repeats = 1;

        [ProtoMember(1)]
        public UInt16 Repeats
        {
            get { return _repeats; }
            set { _repeats = value; }
        }
        private DIStroke _processMode = DIStroke.NUpNDown;

        [ProtoMember(2)]
        public DIStroke ProcessMode
        {
            get { return _processMode; }
            set { _processMode = value; }
        }
        private UInt16 _readingTimes = 1;

        [ProtoMember(3)]
        public UInt16 ReadingTimes
        {
            get { return _readingTimes; }
            set { _readingTimes = value; }
        }
        private UInt16 _dwellTimeSeconds;

        [ProtoMember(4)]
        public UInt16 DwellTimeSeconds
        {
            get { return _dwellTimeSeconds; }
            set { _dwellTimeSeconds = value; }
        }
        private UInt16 _readingIntervalSeconds;

        [ProtoMember(5)]
        public UInt16 ReadingIntervalSeconds
        {
            get { return _readingIntervalSeconds; }
            set { _readingIntervalSeconds = value; }
        }
        private List<DITPoint> _testPointList = new List<DITPoint>();

        /// <summary>
        /// OverwriteList makes the read points replace the list created by the initializer instead
        /// of being appended to it. Items are typed DITPoint, so that type's own contract decides
        /// which point subtype comes back.
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        public List<DITPoint> TestPointList
        {
            get { return _testPointList; }
            set { _testPointList = value; }
        }

        public DITProcessTestSettings()
        {
        }
        /// <summary>
        /// testPoints is stored as the caller's list itself, not copied, so later changes to that
        /// list show here; passing null leaves TestPointList null rather than the empty default.
        /// </summary>
        public DITProcessTestSettings(UInt16 repeats, DIStroke processMode, UInt16 readingTimes,
            UInt16 dwellTimeSeconds, UInt16 readingIntervalSeconds, List<DITPoint> testPoints)
        {
            Repeats = repeats;
            ProcessMode = processMode;
            ReadingTimes = readingTimes;
            DwellTimeSeconds = dwellTimeSeconds;
            ReadingIntervalSeconds = readingIntervalSeconds;
            TestPointList = testPoints;
        }
    }

    /// <summary>
    /// Root of the test definition, stored by DITResultInfo as TestInfo. The indication and contact
    /// flags sit beside the process setting and contact list, and nothing here ties a flag to
    /// whether its settings are present.
    /// </summary>
    [ProtoContract]
    public class DITTestInfo
    {
        private bool _indicationEnable;

        [ProtoMember(1)]
        public bool IndicationEnable
        {
            get { return _indicationEnable; }
            set { _indicationEnable = value; }
        }
        private bool _contactEnable;

        [ProtoMember(2)]
        public bool ContactEnable
        {
            get { return _contactEnable; }
            set { _contactEnable = value; }
        }
        private DITProcessTestSettings _processSetting;

        /// <summary>
        /// Declared as the base type; protobuf-net writes the subtype tag, so a
        /// DITTransmitterProcessTestSettings, for example, comes back as that class rather than as
        /// the base.
        /// </summary>
        [ProtoMember(3)]
        public DITProcessTestSettings ProcessSetting
        {
            get { return _processSetting; }
            set { _processSetting = value; }
        }
        private List<DITContactTestSettings> _contactSettingList = new List<DITContactTestSettings>();

        /// <summary>
        /// Same replace-on-read rule as TestPointList, so the default empty list is swapped for the
        /// stored one.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        public List<DITContactTestSettings> ContactSettingList
        {
            get { return _contactSettingList; }
            set { _contactSettingList = value; }
        }
        private ContactWireType _contactWireType;
        [ProtoMember(5)]
        public ContactWireType ContactWireType
        {
            get { return _contactWireType; }
            set { _contactWireType = value; }
        }
        private bool _autoZeroBeforeTest;
        [ProtoMember(6)]
        public bool AutoZeroBeforeTest
        {
            get { return _autoZeroBeforeTest; }
            set { _autoZeroBeforeTest = value; }
        }

        public DITTestInfo()
        {
        }
        /// <summary>
        /// Both settings arguments are kept by reference; a null contactSettings replaces the
        /// default empty list.
        /// </summary>
        public DITTestInfo(bool indicationEnable, bool contactEnable, ContactWireType contactWireType, bool autoZero,
            DITProcessTestSettings processSetting, List<DITContactTestSettings> contactSettings)
        {
            IndicationEnable = indicationEnable;
            ContactEnable = contactEnable;
            ContactWireType = contactWireType;
            AutoZeroBeforeTest = autoZero;
            ProcessSetting = processSetting;
            ContactSettingList = contactSettings;
        }
    }

    /// <summary>
    /// Transmitter variant holds a wire type and a running supply value but no supply type; its
    /// constructor appends them after the test points.
    /// </summary>
    [ProtoContract]
    public class DITTransmitterProcessTestSettings : DITProcessTestSettings
    {
        private TransmitterWireType _wireType;

        [ProtoMember(1)]
        public TransmitterWireType WireType
        {
            get { return _wireType; }
            set { _wireType = value; }
        }
        private double _runningSupplyValue;

        [ProtoMember(2)]
        public double RunningSupplyValue
        {
            get { return _runningSupplyValue; }
            set { _runningSupplyValue = value; }
        }

        public DITTransmitterProcessTestSettings()
        {
        }

        public DITTransmitterProcessTestSettings(UInt16 repeats, DIStroke processMode, UInt16 readingTimes,
             UInt16 dwellTimeSeconds, UInt16 readingIntervalSeconds, List<DITPoint> testPoints,
            TransmitterWireType wireType, double supplyValue)
            : base(repeats, processMode, readingTimes, dwellTimeSeconds, readingIntervalSeconds, testPoints)
        {
            WireType = wireType;
            RunningSupplyValue = supplyValue;
        }
    }

    /// <summary>
    /// Supplied-instrument variant holds a supply type and value, a loop-power flag and a test
    /// rate, all appended after the test points in the constructor.
    /// </summary>
    [ProtoContract]
    public class DITWithSupplyProcessTestSettings : DITProcessTestSettings
    {
        private SupplyType _runningSupplyType;

        [ProtoMember(1)]
        public SupplyType RunningSupplyType
        {
            get { return _runningSupplyType; }
            set { _runningSupplyType = value; }
        }
        private double _runningSupplyValue;

        [ProtoMember(2)]
        public double RunningSupplyValue
        {
            get { return _runningSupplyValue; }
            set { _runningSupplyValue = value; }
        }
        private bool _eSourceLoopPower;

        [ProtoMember(3)]
        public bool ESourceLoopPower
        {
            get { return _eSourceLoopPower; }
            set { _eSourceLoopPower = value; }
        }
        private TestRate _runningTestRate;

        [ProtoMember(4)]
        public TestRate RunningTestRate
        {
            get { return _runningTestRate; }
            set { _runningTestRate = value; }
        }

        public DITWithSupplyProcessTestSettings()
        {
        }
        public DITWithSupplyProcessTestSettings(UInt16 repeats, DIStroke processMode, UInt16 readingTimes,
            UInt16 dwellTimeSeconds, UInt16 readingIntervalSeconds, List<DITPoint> testPoints,
            SupplyType supplyType, double supplyValue, bool eSourceLoop, TestRate rate)
            : base(repeats, processMode, readingTimes, dwellTimeSeconds, readingIntervalSeconds, testPoints)
        {
            RunningSupplyType = supplyType;
            RunningSupplyValue = supplyValue;
            ESourceLoopPower = eSourceLoop;
            RunningTestRate = rate;
        }
    }
}
