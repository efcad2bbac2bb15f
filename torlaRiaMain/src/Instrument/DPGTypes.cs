using System;
using System.Globalization;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Whether a DPG has the data logger fitted.
    /// </summary>
    public enum DataLogHardware
    {
        HardwareClose = 0,
        HardwareOpen = 1,
    }

    /// <summary>
    /// What a DPG's bar graph shows, in the order of the console's list ("%", "Swing", "Alarm"); no selection is None.
    /// </summary>
    public enum MimicPanelMode
    {
        None = -1,
        Percent = 0,
        Swing = 1,
        Alarm = 2,
    }

    /// <summary>
    /// One record of a DPG's data logger: time, pressure in kPa, temperature in ℃, interval in seconds.
    /// </summary>
    public class DataItem
    {
        public DateTime DateTime;
        public string Pressure;
        public string Temperature;
        public int Interval;

        /// <summary>
        /// Reads the fields "yyyyMMddHHmmss", pressure, temperature, interval.
        /// </summary>
        public static bool TryParse(string[] fields, out DataItem item)
        {
            item = new DataItem();
            if (fields == null || fields.Length < 4)
                return false;
            item.Pressure = fields[1];
            item.Temperature = fields[2];
            return DateTime.TryParseExact(fields[0], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out item.DateTime)
                && int.TryParse(fields[3], out item.Interval);
        }
    }

    /// <summary>
    /// A logger record as the logging window shows it (time and temperature converted in place).
    /// </summary>
    public class Item
    {
        public DateTime DateTime { get; set; }
        public string Pressure { get; set; }
        public string Temperature { get; set; }
        public int Interval { get; set; }

        public Item(DataItem data)
        {
            DateTime = data.DateTime;
            Pressure = data.Pressure;
            Temperature = data.Temperature;
            Interval = data.Interval;
        }
    }

    /// <summary>
    /// A point of the logging chart.
    /// </summary>
    public class PressureData
    {
        public DateTime DateTime { get; private set; }
        public float Pressure { get; private set; }
        public string Unit { get; private set; }
        public float Temperature { get; private set; }
        public string TemperatureUnit { get; private set; }
        public int Interval { get; private set; }

        public PressureData(DateTime time, float pressure, string pressureUnit, float temperature, string temperatureUnit, int interval)
        {
            DateTime = time;
            Pressure = pressure;
            Unit = pressureUnit;
            Temperature = temperature;
            TemperatureUnit = temperatureUnit;
            Interval = interval;
        }
    }
}
