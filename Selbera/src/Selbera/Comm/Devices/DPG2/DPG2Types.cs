using System.Collections.Generic;
using Selbera.Comm.Data.Common;
using Selbera.Domain.Mechanics;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices.DPG2
{
    /// <summary>
    /// What MEASure? reads: the primary pressure alone (PrimaryPressure, Raw: before zero and tare), or with the
    /// sensor temperature (PressureTemperature, AllOfThem).
    /// </summary>
    public enum PressureStructType
    {
        PrimaryPressure = 0,
        PressureTemperature = 1,
        AllOfThem = 2,
        Raw = 3
    }

    /// <summary>
    /// A reading: the pressure in the display unit and, where read, the sensor temperature.
    /// </summary>
    public struct PressureStruct
    {
        public Pressure Pressure;
        public Temperature Temperature;
    }

    /// <summary>
    /// The module's range and pressure type (gauge, absolute).
    /// </summary>
    public struct PressureModelRange
    {
        public PressureRange PressureRange;
        public PressureType PressureType;
    }

    /// <summary>
    /// The alarm: on when the pressure leaves AlarmRange.
    /// </summary>
    public struct PressureAlarm
    {
        public OpenCloseState AlarmState;
        public PressureRange AlarmRange;
    }

    /// <summary>
    /// The tare: while on, TarePressure is taken off every reading.
    /// </summary>
    public struct PressureTare
    {
        public OpenCloseState TareState;
        public Pressure TarePressure;
    }

    /// <summary>
    /// The pressure rate: Normal, Fast, or Limited to RateCounts readings in RateSeconds seconds.
    /// </summary>
    public struct PressureRate
    {
        public RateMode RateMode;
        public int RateCounts;
        public int RateSeconds;
    }

    public enum RateMode
    {
        Normal = 0,
        Fast = 1,
        Limited = 2
    }

    /// <summary>
    /// The digits the gauge displays.
    /// </summary>
    public enum DisplayDigit
    {
        Four = 4,
        FourBits = Four,
        FourDigit = Four,
        Digit4 = Four,
        Five = 5,
        FiveBits = Five,
        FiveDigit = Five,
        Digit5 = Five,
        Six = 6,
        SixDigit = Six,
        Digit6 = Six
    }

    /// <summary>
    /// The bar graph under the reading.
    /// </summary>
    public enum MimicPanelMode
    {
        None = 0,
        Percent = 1,
        Swing = 2,
        Alarm = 3
    }

    /// <summary>
    /// The key-press direction of UNIT:PRESsure:SWITch: the next or the previous unit of the gauge's list.
    /// </summary>
    public enum SwitchUnitType
    {
        Next = 0,
        Previous = 1
    }

    /// <summary>
    /// The password kinds the gauge knows; the kind's name is sent where a typed password would be.
    /// </summary>
    public enum PasswordType
    {
        User = 0,
        Factory = 1
    }

    /// <summary>
    /// A user unit: DisplayName = Coefficients × the unit CustomeUnitRefId.
    /// </summary>
    public struct CustomUnitStruct
    {
        public int CustomeUnitID;
        public string CustomeUnitName;
        public int CustomeUnitRefId;
        public string DisplayName;
        public decimal Coefficients;
    }

    /// <summary>
    /// The backlight: its brightness (%) and how long (s) it stays on after a key press.
    /// </summary>
    public struct BackLightStruct
    {
        public int BrightnessPercent;
        public int BackLightTime;
    }

    /// <summary>
    /// The battery: its voltage and the bars the gauge shows (0..4).
    /// </summary>
    public struct BatteryInfo
    {
        public double Voltage;
        public int BatteryNumbers;
    }

    /// <summary>
    /// What the data logger records per reading: 4-byte little-endian singles, pressure first, then temperature,
    /// then the atmosphere.
    /// </summary>
    public enum DataLoggerType
    {
        Unknown = -1,
        Pressure = 0,
        PressureTemperature = 1,
        PressureAtm = 2,
        PressureAtmTemperature = 3,
        PressureTemperatureAtm = PressureAtmTemperature
    }

    /// <summary>
    /// The data logger (GetDataloggerInfo: LoggerStartIndex..LoggerEndIndex the stored files, LoggerSpace the memory
    /// used in %, LoggerInterval in s) or one of its files (GetDataLoggerFileInfo: its start, LoggerInterval and
    /// LoggerTotalTime in ms, the type, DataCounts records of FileSize bytes from OffsetAddress, the units' ids and
    /// the pressure decimals).
    /// </summary>
    public struct DataloggerFileInfo
    {
        public int LoggerStartIndex;
        public int LoggerEndIndex;
        public double LoggerSpace;
        public double LoggerInterval;
        public int FileIndex;
        public string LoggerDate;
        public string LoggerTime;
        public double LoggerTotalTime;
        public DataLoggerType ContentType;
        public int DataCounts;
        public int FileSize;
        public int OffsetAddress;
        public int PressureUnitID;
        public int TemperatureUnitID;
        public int PressureDecimal;
    }

    /// <summary>
    /// A file's readings, column by column.
    /// </summary>
    public struct DataloggerFileData
    {
        public List<float> PressureDatas;
        public List<float> TemperatureDatas;
        public List<float> AtmDatas;
    }

    public struct DataLoggerStruct
    {
        public DataloggerFileInfo DataLoggerFileInfo;
        public DataloggerFileData DataLoggerFileData;
    }
}
