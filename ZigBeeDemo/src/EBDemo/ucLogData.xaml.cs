/*
 * A panel for viewing and controlling a device's data log. Each constructor call, refresh and
 * button action passes the shared Module and Device to the Device's log methods. RefreshLogInfo
 * reads four strings (capacity, on/off flag, interval, record count) and writes them into the
 * labels, the toggle switch and the progress bar. The dependency properties let bound values
 * update the same labels directly. The interval, start/stop and delete buttons do nothing while
 * GlobalParameters.IsUploadThreadRunning is set, and they refresh the panel only when the device
 * call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZigBeeDemo;
using ZigBeeDemo.Properties;

namespace EBDemo
{
    /// <summary>
    /// Interaction logic for ucLogData.xaml
    /// </summary>
    public partial class ucLogData : UserControl
    {
        public ucLogData()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Module and Device must be assigned before RefreshLogInfo, because it calls
        /// Device.GetLogInfo(Module) at once.
        /// </summary>
        public ucLogData(IModule module, ZigBeeDevice device)
        {
            InitializeComponent();
            Module = module;
            Device = device;
            RefreshLogInfo();
        }

        private IModule _module;
        public IModule Module
        {
            get { return _module; }
            set { _module = value; }
        }

        public ZigBeeDevice _device;
        public ZigBeeDevice Device
        {
            get { return _device; }
            set { _device = value; }
        }


        public void RefreshLogInfo()
        {
            // GetLogInfo returns the four values in a fixed order: 0 capacity text, 1 state flag
            // ("1" means logging), 2 interval, 3 record count.
            string[] LogInfo = Device.GetLogInfo(Module);
            // Any other array length leaves every label, the switch and the progress bar as they
            // were.
            if (LogInfo.Length == 4)
            {
                Capacity.Content = LogInfo[0];
                State.Content = LogInfo[1] == "1" ? ZigBeeDemo.Properties.Resources.LOG_State_ON : ZigBeeDemo.Properties.Resources.LOG_State_OFF;
                tgsLog.IsChecked = LogInfo[1] == "1";
                // This line can only enable the switch; here a capacity of exactly "100.000%"
                // leaves IsEnabled unchanged rather than turning it off.
                if (!LogInfo[0].Trim().Equals("100.000%")) tgsLog.IsEnabled = true;
                // Hidden, not Collapsed, so the bar keeps its layout space while logging is off.
                progressBar.Visibility = LogInfo[1] == "1" ? Visibility.Visible : Visibility.Hidden;
                Interval.Content = LogInfo[2];
                DataCount.Content = LogInfo[3];                
            }
        }

        /// <summary>
        /// Setting LogState drives the State label and the switch from the same "1"/other rule that
        /// RefreshLogInfo uses.
        /// </summary>
        public static readonly DependencyProperty LogStateProperty = DependencyProperty.Register(
            "LogState",
            typeof(string),
            typeof(ucLogData),
            new PropertyMetadata(new PropertyChangedCallback(LogStatePropertyChanged))
            );

        public string LogState
        {
            get
            {
                return (string)GetValue(LogStateProperty);
            }
            set
            {
                SetValue(LogStateProperty, value);
            }
        }

        /// <summary>
        /// State is rendered from "1" or anything else. A full log overrides that text and disables
        /// the switch; otherwise the switch is enabled.
        /// </summary>
        private static void LogStatePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucLogData uc = (ucLogData)sender;
            uc.State.Content = (string)e.NewValue == "1" ? ZigBeeDemo.Properties.Resources.LOG_State_ON : ZigBeeDemo.Properties.Resources.LOG_State_OFF;
            uc.tgsLog.IsChecked = (string)e.NewValue == "1";
            // The check reads the Capacity label as it is now, so LogCapacity or RefreshLogInfo
            // must set that label first for "full" to be detected.
            if (uc.Capacity.Content.ToString().Trim().Equals("100.000%"))
            {
                uc.State.Content = ZigBeeDemo.Properties.Resources.LOG_State_FULL;
                uc.tgsLog.IsEnabled = false;
            }
            else
            {
                uc.tgsLog.IsEnabled = true;
            }
        }

        public static readonly DependencyProperty LogCapacityProperty = DependencyProperty.Register(
            "LogCapacity",
            typeof(string),
            typeof(ucLogData),
            new PropertyMetadata(new PropertyChangedCallback(LogCapacityPropertyChanged))
            );

        public string LogCapacity
        {
            get
            {
                return (string)GetValue(LogCapacityProperty);
            }
            set
            {
                SetValue(LogCapacityProperty, value);
            }
        }

        private static void LogCapacityPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucLogData uc = (ucLogData)sender;
            // The label text is replaced as given, with no formatting.
            uc.Capacity.Content = (string)e.NewValue;
        }



        public static readonly DependencyProperty LogDataCountProperty = DependencyProperty.Register(
           "LogDataCount",
           typeof(string),
           typeof(ucLogData),
           new PropertyMetadata(new PropertyChangedCallback(LogDataCountPropertyChanged))
           );

        public string LogDataCount
        {
            get
            {

                return (string)GetValue(LogDataCountProperty);

            }
            set
            {

                SetValue(LogDataCountProperty, value);

            }
        }

        private static void LogDataCountPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucLogData uc = (ucLogData)sender;
            uc.DataCount.Content = (string)e.NewValue;

        }



        public static readonly DependencyProperty LogIntervalProperty = DependencyProperty.Register(
           "LogInterval",
           typeof(string),
           typeof(ucLogData),
           new PropertyMetadata(new PropertyChangedCallback(LogIntervalPropertyChanged))
           );

        public string LogInterval
        {
            get
            {

                return (string)GetValue(LogIntervalProperty);

            }
            set
            {

                SetValue(LogIntervalProperty, value);

            }
        }

        private static void LogIntervalPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucLogData uc = (ucLogData)sender;
            // A unit suffix is added here but not in RefreshLogInfo, so an interval of 5 reads "5
            // S" when bound and "5" after a refresh.
            uc.Interval.Content = string.Format("{0} S", e.NewValue);

        }



        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Returns without any message while an upload is in progress.
            if (GlobalParameters.IsUploadThreadRunning) return;
            
            // An empty numeric box means no value, and nothing is sent to the device.
            if (!nudIntervalSetting.Value.HasValue) return;
            double arg = nudIntervalSetting.Value.Value;
            if (Device.SetLogInterval(Module, arg))
            {
                RefreshLogInfo();
            }
            else
            {
                MessageBox.Show(ZigBeeDemo.Properties.Resources.Message_LogIntervalSetting_Failed);
            }
        }

        private void btnLog_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalParameters.IsUploadThreadRunning) return;

            // The next state is picked from the label text: if it reads the ON resource, 0 (stop)
            // is sent; OFF or FULL sends 1 (start).
            int arg = this.State.Content.ToString().Equals(ZigBeeDemo.Properties.Resources.LOG_State_ON) ? 0 : 1;
            if (Device.SetLogStatus(Module, arg))
            {
                // The switch is set right away, before RefreshLogInfo reads the state back from
                // the device.
                tgsLog.IsChecked = arg == 1 ? true : false; 
                RefreshLogInfo();
            }
            else
            {
                MessageBox.Show(ZigBeeDemo.Properties.Resources.Message_LogStartStop_Failed);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The panel is only hidden, so its Module, Device and shown values stay in place for
            // reuse.
            this.Visibility = Visibility.Hidden;
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalParameters.IsUploadThreadRunning) return;
            DeletePassword password_window = new DeletePassword();

            // A dialog closed with a false or null result cancels the delete without contacting
            // the device.
            if (password_window.ShowDialog().GetValueOrDefault())
            {
                string _Password = password_window.password;

                // The device checks the entered password; a wrong one shows up as the same failure
                // message as any other error.
                if (Device.DeleteLogData(Module, _Password))
                {
                    RefreshLogInfo();
                }
                else
                {
                    MessageBox.Show(ZigBeeDemo.Properties.Resources.Message_LogDelete_Failed);
                }
            }
        }

    }
}
