/*
 * Represents one wireless pressure node as a bindable object whose property setters raise change
 * notifications, and refreshes those properties by querying a ZigBeeDevice. Update is the entry
 * point. On the first call for a new node it records the node's RF rate and switches it to 5. It
 * then dispatches either to the pressure reads or to the battery, signal and temperature reads.
 * Code, version and range are cached once read, while pressure and peak are read on every pressure
 * update. Equality and hashing use MAC only.
 */
using System;
using System.Collections.Generic;
using CST9000.Base;
using MeterERP.Core;

namespace ZigBeeDemo
{
    public class Node : BindableBase, IModule
    {
        private string _address;
        private string _ParentMAC;
        private string _MAC;
        private string _uniqueAddress;
        /// <summary>
        /// Cached after the first successful ReadRange and publicly writable, so setting it to null
        /// forces a fresh read on the next pressure update.
        /// </summary>
        public PressureRange _range;
        private string _rangeString;
        private Version _versionInfo;
        private string _code;
        /// <summary>
        /// Pressure and Unit start as "0.00" and "kPa" and change only when UpdatePressure gets
        /// through every step.
        /// </summary>
        private string _pressure = "0.00";
        private string _unit = "kPa";
        private string _temperature;
        private PressureRange _PressurePeak;
        private int _WirelessSignalStrength;
        private int _batteryEnergy;
        private string _refreshRateMode;

        private List<Relation> _children;

        public string Address
        {
            get { return _address; }
            set { _address = value; OnPropertyChanged("Address"); }
        }
        public string ParentMAC
        {
            get { return _ParentMAC; }
            set { _ParentMAC = value; OnPropertyChanged("ParentMAC"); }
        }
        public string MAC
        {
            get { return _MAC; }
            set { _MAC = value; OnPropertyChanged("MAC"); }
        }
        public string UniqueAddress
        {
            get { return _uniqueAddress; }
            set { _uniqueAddress = value; OnPropertyChanged("UniqueAddress"); }
        }
        public bool IsNew { get; set; }
        public string RangeString
        {
            get { return _rangeString; }
            set { _rangeString = value; OnPropertyChanged("RangeString"); }
        }

        public Version VersionInfo
        {
            get { return _versionInfo; }
            set { _versionInfo = value; OnPropertyChanged("VersionInfo"); }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; OnPropertyChanged("Code"); }
        }

        public string Pressure
        {
            get { return _pressure; }
            private set { _pressure = value; OnPropertyChanged("Pressure"); }
        }

        public string Unit
        {
            get { return _unit; }
            private set { _unit = value; OnPropertyChanged("Unit"); }
        }

        public string Temperature
        {
            get { return _temperature; }
            set { _temperature = value; OnPropertyChanged("Temperature"); }
        }

        public PressureRange PressurePeak
        {
            get { return _PressurePeak; }
            set { _PressurePeak = value; OnPropertyChanged("PressurePeak"); }
        }

        public int WirelessSignalStrength
        {
            get { return _WirelessSignalStrength; }
            set { _WirelessSignalStrength = value; OnPropertyChanged("WirelessSignalStrength"); }
        }

        public int BatteryEnergy
        {
            get { return _batteryEnergy; }
            set 
            {
                //反值：电池电量与剩余电量相反
                value = value = 100 - value;
                // Example: a reading of 30 is stored as 70; a reading of 120 becomes -20 and is
                // clamped to 0, so the stored value always lies in 0..100.
                if (value < 0)
                    value = 0;
                if (value > 100)
                    value = 100;
                _batteryEnergy = value; 
                OnPropertyChanged("BatteryEnergy"); 
            }
        }
        
        /// <summary>
        /// Set in Update from the rate read before the node was switched to 5; unlike the other
        /// properties it raises no change notification.
        /// </summary>
        public string RefreshRateMode
        {
            get { return _refreshRateMode; }
            set { _refreshRateMode = value;}
        }

        /// <summary>
        /// Holds the RF rate the device reported before Update switched it to 5; stays 5 until
        /// then.
        /// </summary>
        public double OriginalRefershRate = 5;

        /// <summary>
        /// Created on first access, so it is never null.
        /// </summary>
        public List<Relation> Children
        {
            get { if (_children == null) _children = new List<Relation>(); return _children; }
        }

        public bool Update(ZigBeeDevice device, UpdateType type)
        {
            // IsNew stays true if UpdateRFRate fails, so the original rate is read again and the
            // switch retried on the next call.
            if (IsNew)
            {
                OriginalRefershRate = device.GetRFRate(this);
                if (device.UpdateRFRate(this, 5))
                {
                    // Only an original rate of exactly 0.2 is labelled power-down mode; any other
                    // rate is labelled normal mode.
                    if (OriginalRefershRate == 0.2)
                        RefreshRateMode = Properties.Resources.PowerDownMode;
                    else
                        RefreshRateMode = Properties.Resources.NormalMode;
                    IsNew = false;
                }
            }
            // Update types other than Pressure and Other read nothing and report success.
            bool success = true;
            if (type == UpdateType.Pressure)
            {
                if (!UpdatePressure(device))
                    success = false;
            }
            else if (type == UpdateType.Other)
            {
                if(!UpdateOther(device))
                    success = false;
            }
            return success;
        }

        private bool UpdatePressure(ZigBeeDevice device)
        {
            // A code that is missing or shorter than 10 characters is read again on every pressure
            // update until a longer one arrives.
            if (string.IsNullOrEmpty(Code) || Code.Length < 10)
            {
                Code = device.ReadCode(this);
            }
            if (VersionInfo == null)
            {
                VersionInfo = device.ReadVersion(this);
            }
            if (_range == null)
            {
                _range = device.ReadRange(this);
            }
            // Without a range no digit count can be worked out, so the update fails here and
            // RangeString, Pressure, Unit and PressurePeak keep their old values.
            if (_range == null)
            {
                return false;
            }
            else
            {
                // Example: Down 0, Up 100 gives "(0~100)" followed by the text of the parsed
                // CST9000 pressure unit.
                RangeString = string.Format("({0}~{1}){2}", _range.Down, _range.Up, CST9000.Base.Machine.PressureUnit.Parse(_range.Unit).ToString());
                Pressure pressure = device.ReadPressure(this);
                if (pressure == null)
                {
                    return false;
                }
                else
                {
                    PressureRange peak = device.ReadPressurePeak(this);
                    if (peak == null)
                    {
                        return false;
                    }
                    else
                    {
                        // The number of decimals comes from DataConvert using the range and the
                        // reading's unit; a negative result is treated as zero decimals.
                        int digit = DataConvert.GetDigit(_range, pressure.Unit, 5);
                        if (digit < 0)
                        {
                            digit = 0;
                        }
                        double pressre = 0;
                        // A reading that cannot be parsed fails the update before any property
                        // changes.
                        if (!DataConvert.ICStringToDouble(pressure.Value, out pressre))
                        {
                            return false;
                        }
                        // The absolute value is formatted with the invariant culture so the
                        // decimal separator is always '.'; the sign is added back below.
                        string pressureStr = Math.Abs(pressre).ToString("F" + digit, System.Globalization.CultureInfo.InvariantCulture);
                        // A reading in the CUSTOM unit is shown exactly as the device sent it, in
                        // place of the formatted number.
                        if (pressure.Unit.Equals("CUSTOM"))
                        {
                            pressureStr = pressure.Value;
                        }
                        // Zero-padding gives a fixed width of 5 characters without a point and 6
                        // with one. Example: 3.2 with 2 decimals formats to "3.20" and pads to
                        // "003.20"; -3.2 gives "-003.20". Longer strings are left unchanged.
                        if (pressre >= 0)
                        {
                            pressureStr = pressureStr.PadLeft(pressureStr.IndexOf('.') < 0 ? 5 : 6, '0');
                        }
                        else
                        {
                            pressureStr = "-" + pressureStr.PadLeft(pressureStr.IndexOf('.') < 0 ? 5 : 6, '0');
                        }
                        Pressure = pressureStr; Unit = pressure.Unit;
                        // Peak bounds are rounded through decimal to the same number of decimals
                        // as the pressure text, so both show the same precision.
                        PressurePeak = new PressureRange() { Down = (double)Math.Round((decimal)peak.Down, digit), Up = (double)Math.Round((decimal)peak.Up, digit), Unit = peak.Unit };
                        return true;
                    }
                }
            }
        }

        private bool UpdateOther(ZigBeeDevice device)
        {
            // All three reads are attempted even after one fails. Each value updates only if its
            // own read succeeded, and the result is false if any read failed.
            bool success = true;
            int batteryEnergy = 0;
            if (device.ReadBatteryEnergy(this, out batteryEnergy))
            {
                BatteryEnergy = batteryEnergy;
            }
            else 
            {
                success = false;
            }
            int strength = 0;
            if (device.ReadWirelessSignalStrength(this, out strength))
            {
                WirelessSignalStrength = strength;
            }
            else 
            {
                success = false;
            }
            double value = 0;
            if (device.ReadTemperature(this, out value))
            {
                // Kept as text with one decimal; for example 23.456 becomes "23.5".
                Temperature = value.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
            }
            else 
            {
                success = false;
            }
            return success;
        }

        public override bool Equals(object obj)
        {
            // Matches any IModule with the same MAC, not only a Node.
            if (obj is IModule)
            {
                return ((IModule)obj).MAC == this.MAC;
            }
            else
            {
                return false;
            }
        }
        
        public override int GetHashCode()
        {
            // Falls back to the reference hash while MAC is empty. Because the hash follows MAC, a
            // Node's MAC should not change while it sits in a hashed collection.
            if (string.IsNullOrEmpty(MAC))
                return base.GetHashCode();
            return MAC.GetHashCode();
        }
    }
}
