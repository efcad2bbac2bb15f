/*
 * Turns one raw DataItem and a PressureRange into a bindable display record. The constructor
 * repairs out-of-range time fields and builds the timestamp, then maps the unit code through the
 * static units table. It formats pressure to a fixed width using the digit count from
 * DataConvert.GetDigit and scales temperature by 1/100. Setters raise OnPropertyChanged from
 * BindableBase so bound views refresh.
 */
namespace ZigBeeDemo.Data
{
    using MeterERP.Core;
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// 一条数据
    /// </summary>
    public class Item : BindableBase
    {
        /// <summary>
        /// Unit codes not in this table are shown as their number and mark the item invalid.
        /// </summary>
        public static Dictionary<int, string> units;

        static Item()
        {
            units = new Dictionary<int, string>();
            units.Add(0, "NC");
            units.Add(1, "kgf/cm2");
            units.Add(2, "inH2O");
            units.Add(3, "mmH2O");
            units.Add(4, "inHg");
            units.Add(5, "mmHg");
            units.Add(6, "psi");
            units.Add(7, "mbar");
            units.Add(8, "bar");
            units.Add(9, "Pa");
            units.Add(10, "kPa");
            units.Add(11, "MPa");
            units.Add(12, "ozf/in2");
            units.Add(13, "Unit");
            units.Add(14, "%");
            units.Add(128, "INH2O20C");
            units.Add(129, "INH2O60F");
            units.Add(130, "H2O20C");
            units.Add(131, "H2O15C");
            units.Add(132, "FTH2O60F");
            units.Add(133, "FTH2O4C");
            units.Add(141, "CUSTOM");
        }

        /// <summary>
        /// Cleared only when the unit code is not in the units table.
        /// </summary>
        public bool Valid = true;
        public double OriTValue { get; set; }
        public Item(DataItem data, PressureRange range)
        {
            // Out-of-range month and day are written back on data as 1, and hour, minute and
            // second as 0, before the DateTime is built; the year is an offset from 2000.
            if (data.Month == 0 || data.Month > 12) data.Month = 1;
            if (data.Day == 0 || data.Day > 31) data.Day = 1;
            if (data.Hour >= 24) data.Hour = 0;
            if (data.Minute >= 60) data.Minute = 0;
            if (data.Second >= 60) data.Second = 0;
            DateTime = new DateTime(2000 + data.Year, data.Month, data.Day, data.Hour, data.Minute, data.Second);
            Interval = data.RealInterval;
            IsIntervalMillisecond = data.IsIntervalUnitMillisecond;
            if (units.ContainsKey(data.Unit))
            {
                Unit = units[data.Unit];
            }
            else
            {
                Unit = data.Unit.ToString();
                Valid = false;
            }
            // The digit count sets both the number of decimals and the padding width below.
            int digit = DataConvert.GetDigit(range, Unit, 5);
            if (digit < 0) digit = 0;

            string p = Math.Abs(data.Pressure).ToString("F" + digit.ToString());
            if (Unit.Equals("CUSTOM"))
            {
                p = data.Pressure.ToString();
            }
            else
            {
                // Width is 5 with no decimals and 6 otherwise, and the sign goes before the
                // padding. For example, -3.5 with two digits gives "3.50", then "003.50", then
                // "-003.50", and 42 with none gives "00042". CUSTOM skips this and keeps the raw
                // value.
                if (data.Pressure >= 0d)
                    p = p.PadLeft(digit == 0 ? 5 : 6, '0');
                else
                    p = "-" + p.PadLeft(digit == 0 ? 5 : 6, '0');
            }
            Pressure = p;

            // OriTValue keeps the scaled value as a number; Temperature holds it as text to one
            // decimal, so 2537 becomes 25.37 and "25.4".
            OriTValue = data.Temperature / 100d;
            Temperature = (data.Temperature / 100d).ToString("F1");
        }
        public bool IsIntervalMillisecond = false;

        private int _Interval;
        public int Interval
        {
            get { return _Interval; }
            // Interval, Pressure and Unit are set only in the constructor, while DateTime and
            // Temperature have public setters.
            private set
            {
                _Interval = value;
                OnPropertyChanged("Interval");
            }
        }

        private DateTime _dt;
        public DateTime DateTime
        {
            get { return _dt; }
            set
            {
                _dt = value;
                OnPropertyChanged("DateTime");
            }
        }

        private string _Pressure;
        public string Pressure
        {
            get { return _Pressure; }
            private set
            {
                _Pressure = value;
                OnPropertyChanged("Pressure");
            }
        }

        private string _Unit;
        public string Unit
        {
            get { return _Unit; }
            private set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }

        private string _Temperature;
        public string Temperature
        {
            get { return _Temperature; }
            set
            {
                _Temperature = value;
                OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// Formats the timestamp as yy-MM-dd HH:mm:ss, with a two-digit year and a 24-hour clock.
        /// </summary>
        public override string ToString()
        {
            return this.DateTime.ToString("yy-MM-dd HH:mm:ss");
        }
    }
}
