using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;
using Selbera.Domain.Thermology;

// Settings and readings of the temperature calibrators (PCB, its ATC sibling and UTC) written from
// their callers.
namespace Selbera.Comm.Devices.Interface
{
    /// <summary>
    /// A value with its unit (current or voltage of a channel).
    /// </summary>
    public class PhysicalData
    {
        public PhysicalData()
        {
            Unit = Unit.unknown;
        }

        public PhysicalData(double value, Unit unit)
        {
            Value = value;
            Unit = unit;
        }

        public double Value { get; set; }
        public Unit Unit { get; set; }

        public double Float64Value
        {
            get { return Value; }
        }
    }

    /// <summary>How the slew rate of the controller is given: in percent or as a temperature rate.</summary>
    public enum SlewrateValueType
    {
        PERCENT = 0,
        Percent = PERCENT,
        VALUE = 1
    }

    /// <summary>How the controller reaches its set point (by number).</summary>
    public enum ControllingTemperatureMethod
    {
        Auto = 0,
        Fast = 1,
        Smooth = 2
    }

    /// <summary>
    /// The controller's options (SOURce:TEMPerature:OPTions): unit, stability criterion and its
    /// duration, control deviation, slew rate, set-point limits, control method, air valve; and
    /// the runs it allows (up, down, hold).
    /// </summary>
    public class ControllingTemperatureSettings
    {
        public ControllingTemperatureSettings()
        {
            Unit = TemperatureUnit.C;
        }

        public Unit Unit { get; set; }
        public Temperature Stability { get; set; }
        public int StabilityDurationTime { get; set; }
        public Temperature ControlDeviation { get; set; }
        public SlewrateValueType SlewrateType { get; set; }
        public double PercentOfSlewrate { get; set; }
        public Temperature Slewrate { get; set; }
        public bool EnabledSetPointLimit { get; set; }
        public TemperatureRange SetPointRange { get; set; }
        public ControllingTemperatureMethod ControlMethod { get; set; }
        public bool AirValueState { get; set; }
        public bool TemperatureUp { get; set; }
        public bool TemperatureDown { get; set; }
        public bool TemperatureAdjustement { get; set; }
    }

    /// <summary>
    /// Decimal digits and measuring item of one electrical channel (index from 0).
    /// </summary>
    public class ChannelDec
    {
        public ChannelDec(int channel, int decimalDigits)
        {
            Channel = channel;
            DecimalDigits = decimalDigits;
        }

        public int Channel { get; set; }
        public int DecimalDigits { get; set; }
        public ElectricityItemType ChannelItem { get; set; }
    }
}

namespace Selbera.Domain.Thermology
{
    /// <summary>
    /// What a logger needs to show the device's channels: decimal digits, measuring items, the
    /// external (side-plate) sensor and the temperature unit.
    /// </summary>
    public class LogIIT01ChannelInfoData
    {
        public LogIIT01ChannelInfoData()
        {
            ElectricityChannelInfoList = new List<Selbera.Comm.Devices.Interface.ChannelDec>();
            SensorTemperatureUnit = TemperatureUnit.C;
        }

        public int ElectricityDataDecimalDigits { get; set; }
        public List<Selbera.Comm.Devices.Interface.ChannelDec> ElectricityChannelInfoList { get; set; }
        public int SidePlatesDecimalDigits { get; set; }
        public ExternalSensorState SidePlatesSensorState { get; set; }
        public Unit SensorTemperatureUnit { get; set; }
        public int CH1CH2Decimal { get; set; }
        public ElectricityItemType CH1Item { get; set; }
        public ElectricityItemType CH2Item { get; set; }
        public ElectricityItemType CH3Item { get; set; }
        public ElectricityItemType CH4Item { get; set; }
        public int EXTDecimal { get; set; }
        public int INIDecimal { get; set; }
        public bool IsContactedEXT { get; set; }
        public string TUnit { get; set; }
    }
}

namespace Selbera.Comm.Devices.Interface
{
    /// <summary>Which run a start/stop task makes (sent by name).</summary>
    public enum TemperatureType
    {
        Up,
        Down,
        Hold
    }
}
