/*
 * A master-device status control that shows radio signal strength as four visibility-switched arcs
 * and a percentage. Each change to the WirelessSignalStrength dependency property, which is bound
 * to the DataContext, goes through the static callback to UpdateWirelessSignalStrength.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EBDemo
{
    /// <summary>
    /// Interaction logic for ucMaster.xaml
    /// </summary>
    public partial class ucMaster : UserControl
    {
        
        
        public ucMaster()
        {
            InitializeComponent();
        }       

        private static void WirelessSignalStrengthPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucMaster uc = (ucMaster)sender;
            uc.UpdateWirelessSignalStrength((int)e.NewValue);
        }

        private void UpdateWirelessSignalStrength(int value)
        {
            // The arcs use strict thresholds of -86, -81, -74 and -60; for example, -80 shows the
            // 25 and 50 arcs but not 75 or 100.
            Arc_25.Visibility = value > -86 ? Visibility.Visible : Visibility.Hidden;
            Arc_50.Visibility = value > -81 ? Visibility.Visible : Visibility.Hidden;
            Arc_75.Visibility = value > -74 ? Visibility.Visible : Visibility.Hidden;
            Arc_100.Visibility = value > -60 ? Visibility.Visible : Visibility.Hidden;
            // The value is clamped to -86..-60 and then scaled linearly: -70 gives 16/26*100,
            // which rounds to 62%; -90 gives 0% and -50 gives 100%.
            int _value = value;
            if (_value < -86) _value = -86;
            if (_value > -60) _value = -60;
            tbWirelessSignalStrength.Text = Math.Round((_value + 86.00) / (26.00) * 100, 0).ToString() + "%";

        }

        public static DependencyProperty WirelessSignalStrengthProperty = DependencyProperty.Register(
            "WirelessSignalStrength",
            typeof(int),
            typeof(ucMaster),
            new PropertyMetadata(100, new PropertyChangedCallback(WirelessSignalStrengthPropertyChanged))
            );

        public int WirelessSignalStrength
        {
            get
            {               
               return (int)GetValue(WirelessSignalStrengthProperty);                    
            }
            set
            { 
                SetValue(WirelessSignalStrengthProperty, value);
            }
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // The path is resolved against DataContext, so a context with a WirelessSignalStrength
            // member drives the arcs and the text.
            Binding binding = new Binding("WirelessSignalStrength");
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(WirelessSignalStrengthProperty, binding);
        }
    }
}
