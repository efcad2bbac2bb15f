/*
 * A WPF user control that holds the readings of one module as dependency properties, so XAML can
 * bind to them and WMDHID can take MAC and Address from it to build its commands. startTime
 * records when the control was created.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace UpdateWMDToHID
{
    /// <summary>
    /// Interaction logic for uc_hid.xaml
    /// </summary>
    public partial class UC_HID : UserControl
    {
        /// <summary>
        /// The defaults registered here and below (a zero TimeSpan, 0 and empty strings) are what a
        /// binding shows before any value is set.
        /// </summary>
        public static readonly DependencyProperty TimeCostProperty =
      DependencyProperty.Register("TimeCost", typeof(TimeSpan), typeof(UC_HID),
      new PropertyMetadata(new TimeSpan(0, 0, 0, 0, 0)));
        public TimeSpan TimeCost
        {
            get { return (TimeSpan)GetValue(TimeCostProperty); }
            set { SetValue(TimeCostProperty, value); }
        }

        public static readonly DependencyProperty LostCountsProperty =
      DependencyProperty.Register("LostCounts", typeof(int), typeof(UC_HID),
      new PropertyMetadata(0));
        public int LostCounts
        {
            get { return (int)GetValue(LostCountsProperty); }
            set { SetValue(LostCountsProperty, value); }
        }

        public static readonly DependencyProperty UniqueAddressProperty =
      DependencyProperty.Register("UniqueAddress", typeof(string), typeof(UC_HID),
      new PropertyMetadata(string.Empty));
        public string UniqueAddress
        {
            get { return (string)GetValue(UniqueAddressProperty); }
            set { SetValue(UniqueAddressProperty, value); }
        }

        /// <summary>
        /// WMDHID's Read methods put MAC into the command and expect MAC:Address in the reply, so
        /// both must match the module's own values.
        /// </summary>
        public static readonly DependencyProperty MACProperty =
      DependencyProperty.Register("MAC", typeof(string), typeof(UC_HID),
      new PropertyMetadata(string.Empty));
        public string MAC
        {
            get { return (string)GetValue(MACProperty); }
            set { SetValue(MACProperty, value); }
        }

        public static readonly DependencyProperty AddressProperty =
      DependencyProperty.Register("Address", typeof(string), typeof(UC_HID),
      new PropertyMetadata(string.Empty));
        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public static readonly DependencyProperty WirelessProperty =
      DependencyProperty.Register("Wireless", typeof(int), typeof(UC_HID),
      new PropertyMetadata(0));
        public int Wireless
        {
            get { return (int)GetValue(WirelessProperty); }
            set { SetValue(WirelessProperty, value); }
        }

        /// <summary>
        /// ReadPressure and ReadTemperature give string results, which fit this and Temperature
        /// without conversion, while ReadWirelessSignalStrength gives an int like Wireless.
        /// </summary>
        public static readonly DependencyProperty PressureProperty =
      DependencyProperty.Register("Pressure", typeof(string), typeof(UC_HID),
      new PropertyMetadata(string.Empty));
        public string Pressure
        {
            get { return (string)GetValue(PressureProperty); }
            set { SetValue(PressureProperty, value); }
        }

        public static readonly DependencyProperty TemperatureProperty =
      DependencyProperty.Register("Temperature", typeof(string), typeof(UC_HID),
      new PropertyMetadata(string.Empty));
        public string Temperature
        {
            get { return (string)GetValue(TemperatureProperty); }
            set { SetValue(TemperatureProperty, value); }
        }

        /// <summary>
        /// Starts as DateTime's default (year 1) and is replaced with the current time in the
        /// constructor, after InitializeComponent.
        /// </summary>
        public DateTime startTime = new DateTime();

        public UC_HID()
        {
            InitializeComponent();
            startTime = DateTime.Now;
        }
    }
}
