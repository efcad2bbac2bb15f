/*
 * Shows one wireless gauge node as a tile and sends commands to it through a shared ZigBeeDevice.
 * Dependency properties are bound to the node in DataContext, and their change callbacks redraw
 * the signal arcs, battery bars, temperature text and pressure peak line. The export path starts a
 * worker thread, and Export on that thread stops logging, downloads the log packages, asks again
 * for missing ones and decodes them into DataItem records. AsynExport then converts units,
 * rebuilds timestamps and opens a chart on the UI thread. The temperature unit picked in the combo
 * box is kept in currentTemperatureUnit and is used by the file export, the charts and the
 * worker's conversion. GlobalParameters.IsUploadThreadRunning is set during a download and blocks
 * the setup menu until the worker's finally block clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Threading;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;
using System.IO;
using System.Runtime;
using ZigBeeDemo;
using ZigBeeDemo.Data;
using Properties = ZigBeeDemo.Properties;
namespace EBDemo
{
    /// <summary>
    /// Interaction logic for ucSlave.xaml
    /// </summary>
    public partial class ucSlave : UserControl
    {
        /// <summary>
        /// Callback supplied by the owner, called with the bound module when the tile is clicked;
        /// null when the parameterless constructor is used, and then a click does nothing.
        /// </summary>
        ModuleActive _selectHandle;
        /// <summary>
        /// Device that carries every command from this tile; Export checks it for null or disabled
        /// before starting a download.
        /// </summary>
        ZigBeeDemo.ZigBeeDevice _device;
        /// <summary>
        /// Read again from the profile on every access, so a changed setting applies to the next
        /// download; true only when the stored text is exactly "1". Export uses it when a package
        /// that was asked for again is not 123 bytes long: with the flag set, shorter packages are
        /// padded with zero bytes and parsed instead of being skipped.
        /// </summary>
        public static bool IsEnterTolerenceState
        {
            get
            {
                string dir = System.Windows.Forms.Application.StartupPath;
                string val = iProfile.GetValue("Comunicate", "IsEnterIgnoringState", GlobalParameters.ProfileFilePath);
                if (val.Equals("1"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        //读取配置文件相应的信息判断是否记录原始数据；
        public static bool IsNoteOriData
        {
            get
            {
                string dir = System.Windows.Forms.Application.StartupPath;
                // When this returns true, Export appends the package count and the module's
                // identifiers to GlobalParameters.OriDataFilePath before it downloads.
                string val = iProfile.GetValue("LogOriData", "LogOriData", GlobalParameters.ProfileFilePath);
                if (val.Equals("1"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Default 100 lies above every threshold in UpdateWirelessSignalStrength, so all four arcs
        /// show and the text reads 100% until a real value arrives through the binding.
        /// </summary>
        public static readonly DependencyProperty WirelessSignalStrengthProperty = DependencyProperty.Register(
            "WirelessSignalStrength", typeof(int),
            typeof(ucSlave),
            new PropertyMetadata(100, new PropertyChangedCallback(WirelessSignalStrengthPropertyChanged)));
        private static void WirelessSignalStrengthPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucSlave me = (ucSlave)sender;
            me.UpdateWirelessSignalStrength((int)e.NewValue);
        }
        private void UpdateWirelessSignalStrength(int value)
        {
            // Each arc appears only above its own threshold. For example -78 shows the 25 and 50
            // arcs, because -78 > -86 and -78 > -81, but hides the 75 and 100 arcs.
            Arc_25.Visibility = value > -86 ? Visibility.Visible : System.Windows.Visibility.Hidden;
            Arc_50.Visibility = value > -81 ? Visibility.Visible : System.Windows.Visibility.Hidden;
            Arc_75.Visibility = value > -74 ? Visibility.Visible : System.Windows.Visibility.Hidden;
            Arc_100.Visibility = value > -60 ? Visibility.Visible : System.Windows.Visibility.Hidden;

            // The value is clamped to the range -86..-60 and mapped linearly onto 0..100. For
            // example -73 gives (13 / 26.0) * 100 = 50%, anything at or below -86 gives 0%, and
            // anything at or above -60 gives 100%.
            var tmp = value;
            if (tmp < -86) tmp = -86;
            if (tmp > -60) tmp = -60;
            tbWirelessSignalStrength.Text = Math.Round((tmp + 86) / 26.0 * 100, 0).ToString() + "%";
        }
        public int WirelessSignalStrength
        {
            set
            {
                SetValue(WirelessSignalStrengthProperty, value);
            }
            get
            {
                return (int)GetValue(WirelessSignalStrengthProperty);
            }
        }
        /// <summary>
        /// Default 100 shows every bar until the bound node supplies a level.
        /// </summary>
        public static readonly DependencyProperty BatteryEnergyProperty = DependencyProperty.Register(
            "BatteryEnergy", typeof(int),
            typeof(ucSlave),
            new PropertyMetadata(100, new PropertyChangedCallback(BatteryEnergyPropertyChanged)));
        private static void BatteryEnergyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucSlave me = (ucSlave)sender;
            me.UpdateBatteryEnergy((int)e.NewValue);
        }
        private void UpdateBatteryEnergy(int value)
        {
            // A bar is shown at 5 and above, the second above 25, the third above 50 and the
            // fourth above 90; for example 60 shows three bars. The text shows the raw value
            // without clamping.
            Rectangle_25.Visibility = value >= 5 ? Visibility.Visible : System.Windows.Visibility.Hidden;
            Rectangle_50.Visibility = value > 25 ? Visibility.Visible : System.Windows.Visibility.Hidden;
            Rectangle_75.Visibility = value > 50 ? Visibility.Visible : System.Windows.Visibility.Hidden;
            Rectangle_100.Visibility = value > 90 ? Visibility.Visible : System.Windows.Visibility.Hidden;
            tbBattery.Text = value.ToString() + "%";
        }
        public int BatteryEnergy
        {
            set
            {
                SetValue(BatteryEnergyProperty, value);
            }
            get
            {
                return (int)GetValue(BatteryEnergyProperty);
            }
        }
        /// <summary>
        /// Default NaN makes the change callback show "--.-" until a reading is bound.
        /// </summary>
        public static readonly DependencyProperty TemperatureProperty = DependencyProperty.Register(
            "Temperature", typeof(double),
            typeof(ucSlave),
            new PropertyMetadata(double.NaN, new PropertyChangedCallback(TemperaturePropertyChanged)));
        /// <summary>
        /// The last temperature this gauge reported and the unit picked on its tile, used by its
        /// exports.
        /// </summary>
        private double currentTemperature = double.NaN;
        /// <summary>
        /// Unit symbol written only by cbTemperatureUnit_SelectionChanged. The CSV header, the
        /// Excel export and the charts read it, and AsynExport matches it against "℉" and "K" to
        /// convert the downloaded temperatures.
        /// </summary>
        private string currentTemperatureUnit = "℃";
        /// <summary>
        /// Stores the incoming value, which is taken as Celsius, in currentTemperature so that a
        /// later unit change can convert it again without a new reading. Combo index 0 is Celsius,
        /// 1 Fahrenheit and 2 Kelvin, and any other index falls back to Celsius. For example 25 at
        /// index 1 shows (25 * 9 / 5 + 32) = "77.0".
        /// </summary>
        private static void TemperaturePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucSlave me = (ucSlave)sender;
            var val = (double)e.NewValue;
            me.currentTemperature = val;
            // NaN is checked first so that the conversions below never format NaN.
            if (double.IsNaN(val)) me.tbTemperature.Text = "--.-";
            else
            {
                switch (me.cbTemperatureUnit.SelectedIndex)
                {
                    case 0:
                        me.tbTemperature.Text = val.ToString("F1");
                        break;
                    case 1:
                        me.tbTemperature.Text = (val * 9.0 / 5 + 32).ToString("F1");
                        break;
                    case 2:
                        me.tbTemperature.Text = (val + 273.15).ToString("F1");
                        break;
                    default:
                        me.tbTemperature.Text = val.ToString("F1");
                        break;
                }
            }
        }
        public double Temperature
        {
            set
            {
                SetValue(TemperatureProperty, value);
            }
            get
            {
                return (double)GetValue(TemperatureProperty);
            }
        }
        /// <summary>
        /// Default is a new PressureRange, and the change callback formats it into Min/Max text.
        /// </summary>
        public static readonly DependencyProperty PressurePeakProperty = DependencyProperty.Register(
            "PressurePeak", typeof(PressureRange),
            typeof(ucSlave),
            new PropertyMetadata(new PressureRange(), new PropertyChangedCallback(PressurePeakPropertyChanged)));
        private static string currentPressurePeakUnit = "KPa";
        private static void PressurePeakPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ucSlave me = (ucSlave)sender;
            // A null range shows dashes in place of the numbers; otherwise the line shows the
            // range's Down, Up and Unit after the localized peak label.
            if (e.NewValue == null || (PressureRange)e.NewValue == null)
            {
                me.tbPressurePeak.Text = Properties.Resources.PeakText + ": Min:--- Max:--- ";
            }
            else
            {
                var range = (PressureRange)e.NewValue;
                me.tbPressurePeak.Text = string.Format("{0}: Min:{1} Max:{2} {3}", Properties.Resources.PeakText, range.Down, range.Up, range.Unit);
            }
        }
        public PressureRange PressurePeak
        {
            set
            {
                SetValue(PressurePeakProperty, value);
            }
            get
            {
                PressureRange val = (PressureRange)GetValue(PressurePeakProperty);
                return val;
            }
        }

        /// <summary>
        /// Leaves _device and _selectHandle null, so a click does not select anything and Export
        /// reports that no master is present.
        /// </summary>
        public ucSlave()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 从机显示组件构造函数
        /// </summary>
        /// <param name="device">主机设备</param>
        /// <param name="selectHandle">选中回调</param>
        public ucSlave(ZigBeeDemo.ZigBeeDevice device, ModuleActive selectHandle)
        {
            InitializeComponent();
            // Both are kept for the handlers below, which pass the bound module to this device or
            // callback.
            _device = device;
            _selectHandle = selectHandle;
        }
        /// <summary>
        /// When true, Export reads bytes from a fixed local test file instead of the device. It
        /// also blanks the module's MAC and Address, so the expected reply header is built from
        /// empty strings, and sets the package count to zero so nothing is asked for again.
        /// </summary>
        public bool IsDetectUploadMode = false;
        /// <summary>
        /// Indexes into the exported item array where a new block of timestamps starts. AsynExport
        /// rebuilds the list on each export and passes it to ChartPreview, and Chart_Click passes
        /// the last list built.
        /// </summary>
        public List<int> ItemsDevideInfo = new List<int>();

        //绑定数据值
        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // Paths resolve against the node in DataContext. Pressure and Unit go straight into
            // text blocks, and the other four are bound to this control's dependency properties so
            // that their change callbacks can compute the visuals.
            Binding bd = new Binding("Pressure");
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.tbPressure.SetBinding(TextBlock.TextProperty, bd);
            bd = new Binding("Unit");
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.tbPressureUnit.SetBinding(TextBlock.TextProperty, bd);
            bd = new Binding("Temperature");
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(TemperatureProperty, bd);
            bd = new Binding("PressurePeak");
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(PressurePeakProperty, bd);
            bd = new Binding("WirelessSignalStrength");
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(WirelessSignalStrengthProperty, bd);
            bd = new Binding("BatteryEnergy");
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(BatteryEnergyProperty, bd);
        }
        //代码上下文对象
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The name shown on the tile comes from the profile's GaugeName section, keyed by the
            // node's UniqueAddress; an empty or missing name falls back to the address itself.
            ZigBeeDemo.Node node = this.DataContext as Node;
            if (node != null)
            {
                var dir = GlobalParameters.ProfileFilePath;
                var val = iProfile.GetValue("GaugeName", node.UniqueAddress, dir);
                runGaugeName.Text = string.IsNullOrEmpty(val) ? node.UniqueAddress : val;
            }
        }
        private void root_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled keeps the context menu closed while a log download is
            // running, so no second device command can start during it.
            if (GlobalParameters.IsUploadThreadRunning)
            {
                e.Handled = true;
            }
        }
        private void SelectDevice_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // A click is ignored when DataContext is not an IModule.
            ZigBeeDemo.IModule module = this.DataContext as IModule;
            if (module == null) return;
            if (_selectHandle != null) _selectHandle(module);
        }
        /// <summary>
        /// 记录仪初始化设置
        /// </summary>
        private void DataLog_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            try
            {
                // The embedded log panel gets the module and device before RefreshLogInfo reads
                // from them; any exception is only written to the error log.
                log.Module = this.DataContext as IModule;
                log.Device = _device;
                log.RefreshLogInfo();
                log.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
            }
        }
        private void Export_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            try
            {
                // The export menu item stays disabled until AsynExport's finally block enables it
                // again, which prevents a second export thread from starting. The progress text
                // and bar are reset and shown before the worker reports.
                cmItemDataExport.IsEnabled = false;
                log.Visibility = System.Windows.Visibility.Hidden;
                tbPercent.Text = string.Empty;
                pbPercent.Value = pbPercent.Minimum;
                tbReading.Text = Properties.Resources.Reading;
                tbReading.Visibility = Visibility.Visible;
                tbPercent.Visibility = Visibility.Visible;
                pbPercent.Visibility = Visibility.Visible;
                // DataContext is read here on the UI thread and passed as the thread argument,
                // because a dependency property cannot be read from the worker thread.
                // IsBackground keeps the thread from holding the process open.
                Thread th = new Thread(new ParameterizedThreadStart(AsynExport));
                th.IsBackground = true;
                th.Name = "UploadLogData";
                th.Start(this.DataContext);
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
            }
        }
        /// <summary>
        /// 自定义单位
        /// </summary>
        private void cmCustomUnit_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            try
            {
                ZigBeeDemo.IModule module = this.DataContext as IModule;
                if (module == null) return;

                // The current coefficient is read from the device to fill the dialog. Cancelling
                // returns without sending anything, and otherwise the device's success flag
                // chooses which message is shown.
                var unitInfo = _device.GetUnitCoefficient(module);
                string result = string.Empty;
                var window = new CustomUnit(unitInfo);
                if (window.ShowDialog().GetValueOrDefault())
                {
                    result = window.Coefficient;

                }
                else
                {
                    return;
                }
                if (_device.SetUnitCoefficient(module, result))
                {
                    MessageBox.Show(Properties.Resources.CustomUnit_Succeed, Properties.Resources.Message, MessageBoxButton.OK);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.CustomUnit_Failed, Properties.Resources.Message, MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                MessageBox.Show(ex.Message, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// 刷新频率设置
        /// </summary>
        private void cmRefreshRate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ZigBeeDemo.Node node = this.DataContext as Node;
                // Only firmware 1.7 or later is accepted: 1.6 is refused and 2.0 passes. The mode
                // text is copied from the dialog's label after it closes, whatever way it was
                // closed.
                if (node.VersionInfo.Major > 1 || (node.VersionInfo.Major == 1 && node.VersionInfo.Minor >= 7))
                {
                    var refresh = new RefreshRate(node, _device);
                    refresh.ShowDialog();
                    //更新节点的刷新模式
                    node.RefreshRateMode = refresh.lblCurrentRefreshRateMode.Content.ToString();
                }
                else
                {
                    MessageBox.Show(string.Format(Properties.Resources.Message_Version_NotSupport, node.VersionInfo.Text), Properties.Resources.Info, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                MessageBox.Show(ex.Message, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// 同步RTC时间
        /// </summary>
        private void SynTime_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            try
            {
                ZigBeeDemo.IModule module = this.DataContext as IModule;
                if (module == null) return;
                // Sends the PC's local DateTime.Now as the module's clock value.
                if (_device.SyncDateTime(module, DateTime.Now))
                {
                    MessageBox.Show(Properties.Resources.SyncTime_Succeed, Properties.Resources.Message, MessageBoxButton.OK);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.SyncTime_Failed, Properties.Resources.Message, MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                MessageBox.Show(ex.Message, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// 清除峰值信息
        /// </summary>
        private void ClearPeak_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            try
            {
                ZigBeeDemo.IModule module = this.DataContext as IModule;
                if (module == null)
                {
                    return;
                }
                // On success the peak line is reset to zeros here directly, without waiting for a
                // new PressurePeak value from the binding.
                if (_device.ClearPressurePeak(module))
                {
                    this.tbPressurePeak.Text = Properties.Resources.PeakText + ": Min:0.0 Max:0.0";
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                MessageBox.Show(ex.Message, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the items now listed in ListBox1 to CSV, XLS or PDF; an empty or missing list
        /// returns before any dialog opens.
        /// </summary>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ZigBeeDemo.Node node = this.DataContext as Node;
                var val = this.ListBox1.ItemsSource as ObservableCollection<ZigBeeDemo.Data.Item>;
                if (val == null || val.Count == 0) return;
                // Columns are joined with the current culture's list separator, so the CSV splits
                // into columns in a spreadsheet that uses the same regional setting.
                string ItemListSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                // The query is deferred and runs again each time ToArray is called below.
                var texts = from item in val
                            select item.DateTime + ItemListSeparator
                                   + item.Pressure + ItemListSeparator
                                   + item.Unit + ItemListSeparator
                                   + item.Temperature + ItemListSeparator
                                   + item.Interval;
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
                dialog.Title = Properties.Resources.ExportData;
                var dir = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (System.IO.Directory.Exists(dir))
                {
                    dialog.InitialDirectory = dir;
                }

                // Same name lookup as the tile: the profile name, or else the node's address. The
                // file name adds a "yyyyMMddhhmmss" stamp, where hh is the 12-hour clock.
                var gaugeName = iProfile.GetValue("GaugeName", node.UniqueAddress, GlobalParameters.ProfileFilePath);
                if (string.IsNullOrEmpty(gaugeName))
                {
                    if (node != null)
                    {
                        gaugeName = node.UniqueAddress;
                    }
                }
                dialog.FileName = string.Format("{0}_{1}", gaugeName, DateTime.Now.ToString("yyyyMMddhhmmss"));
                // The order of the filter entries fixes FilterIndex: 1 is CSV, 2 is Excel and 3 is
                // PDF.
                dialog.Filter = "CSV|*.csv| Excel|*.xls|*.pdf|*.pdf";
                var result = dialog.ShowDialog();
                if (!result.HasValue || !result.Value) return;
                //获取文件后缀
                if (System.IO.Path.GetExtension(dialog.FileName).Equals(".pdf"))
                {
                    //检查Office是否完整
                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                    {
                        return;
                    }
                }
                // The format is chosen by FilterIndex and not by the extension typed in the file
                // name, except that a ".pdf" name first needs the Office check above to pass.
                var index = dialog.FilterIndex;
                switch (index)
                {
                    case 1:
                        // Header row with the unit symbol in the temperature column, then one line
                        // per item joined by CRLF, written as UTF-8.
                        var title = string.Format("Datetime{0}Pressure{0}Unit{0}Temperature({1}){0}Interval(s)\r\n", ItemListSeparator, currentTemperatureUnit);
                        System.IO.File.WriteAllText(dialog.FileName, title + string.Join("\r\n", texts.ToArray()), Encoding.UTF8);
                        break;
                    case 2:
                        Excel excel = new Excel();
                        excel.ExportExcel(dialog.FileName, texts.ToArray(), ItemListSeparator, currentTemperatureUnit, node, gaugeName);
                        break;
                    case 3:
                        Excel excelForPdf = new Excel();
                        // A PDF is produced by writing a temporary .xls with the same base name
                        // next to the target, converting it, waiting 100 ms and then deleting the
                        // temporary file.
                        string tmpName = System.IO.Path.ChangeExtension(dialog.FileName, "xls");
                        excelForPdf.ExportExcel(tmpName, texts.ToArray(), ItemListSeparator, currentTemperatureUnit, node, gaugeName);
                        ExcelToPDF.XLSConvertToPDF(tmpName, dialog.FileName);
                        System.Threading.Thread.Sleep(100);
                        System.IO.File.Delete(tmpName);
                        break;
                }

                var ret = MessageBox.Show(Properties.Resources.ExportDataSucceed + "\r\n" + Properties.Resources.OpenFile, Properties.Resources.Message, MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Process.Start opens the written file with the application the shell associates
                // with its extension.
                if (ret == System.Windows.MessageBoxResult.Yes) System.Diagnostics.Process.Start(dialog.FileName);
            }
            catch (Exception ex)
            {
                ZigBeeDemo.ErrorLog.Exception(ex);
                MessageBox.Show(ex.Message, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds chart points from the listed items and skips any item whose pressure or
        /// temperature text does not parse, unlike AsynExport, which carries the previous value
        /// forward.
        /// </summary>
        private void Chart_Click(object sender, RoutedEventArgs e)
        {
            var points = new List<PressureData>();
            for (int i = 0; i < this.ListBox1.Items.Count; i++)
            {
                var info = (ZigBeeDemo.Data.Item)this.ListBox1.Items[i];
                float pressure, temperature;
                if (!float.TryParse(info.Pressure, out pressure) || !float.TryParse(info.Temperature, out temperature)) continue;
                var pd = new PressureData(info.DateTime, pressure, info.Unit, temperature, info.Interval, info.OriTValue);
                points.Add(pd);
            }
            var chart = new ZigBeeDemo.ChartPreview(points, currentTemperatureUnit, this.DataContext as Node, ItemsDevideInfo);
            chart.ShowDialog();
        }

        private void btnSetup_Click(object sender, RoutedEventArgs e)
        {
            // While a download runs the menu is not opened at all, matching
            // root_ContextMenuOpening.
            if (GlobalParameters.IsUploadThreadRunning)
            {
            }
            else
            {
                // The menu is placed under the setup button and opened from code.
                contextMenu1.PlacementTarget = this.btnSetup;
                contextMenu1.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                contextMenu1.IsOpen = true;
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var node = this.DataContext as Node;
            var dir = GlobalParameters.ProfileFilePath;
            var val = iProfile.GetValue("GaugeName", node.UniqueAddress, dir);
            // The profile is written and the tile text updated only when the dialog returns true.
            GaugeName setting = new GaugeName(val);
            if (setting.ShowDialog().GetValueOrDefault())
            {
                iProfile.SetValue("GaugeName", node.UniqueAddress, setting.txtGaugeName.Text, dir);
                this.runGaugeName.Text = setting.txtGaugeName.Text;
            }
        }
        #region 温度单位

        private void cbTemperatureUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While no temperature has arrived (NaN), nothing changes, including
            // currentTemperatureUnit. Otherwise the display is recomputed from the stored Celsius
            // value with the same formulas as the change callback.
            if (!double.IsNaN(currentTemperature))
            {
                switch (cbTemperatureUnit.SelectedIndex)
                {
                    case 0:
                        currentTemperatureUnit = "℃";
                        tbTemperature.Text = currentTemperature.ToString("F1");
                        break;
                    case 1:
                        currentTemperatureUnit = "℉";
                        tbTemperature.Text = (currentTemperature * 9.0 / 5 + 32).ToString("F1");
                        break;
                    case 2:
                        currentTemperatureUnit = "K";
                        tbTemperature.Text = (currentTemperature + 273.15).ToString("F1");
                        break;
                    default:
                        currentTemperatureUnit = "℃";
                        tbTemperature.Text = currentTemperature.ToString("F1");
                        break;
                }
            }
        }
        #endregion

        private void Shield_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Swallows the context menu for this element so that right-clicks on it never open a
            // menu.
            e.Handled = true;
        }

        #region 异步线程导出数据
        /// <summary>
        /// Runs on the worker thread started by Export_MouseLeftButtonDown. The progress handler is
        /// attached only for the duration of Export; detaching with a new delegate works because C#
        /// delegate removal matches by target and method.
        /// </summary>
        private void AsynExport(object module)
        {
            bool ok = true;
            try
            {
                _device.DataReceiveEvent += new ZigBeeDemo.ZigBeeDevice.DataReceivingHandler(_device_DataReceiveEvent);
                List<ZigBeeDemo.Data.DataItem> dataItems = Export((ZigBeeDemo.IModule)module);
                _device.DataReceiveEvent -= new ZigBeeDemo.ZigBeeDevice.DataReceivingHandler(_device_DataReceiveEvent);
                // The range is read after the download and passed to every Item, which then
                // reports through Valid whether it is kept.
                var range = _device.ReadRange((ZigBeeDemo.IModule)module);
                if (dataItems == null)
                {
                    ok = false;
                }
                else
                {
                    var ItemSource = from item in dataItems
                                     select new ZigBeeDemo.Data.Item(item, range);

                    ItemSource = from t in ItemSource
                                 where t.Valid
                                 select t;
                    ZigBeeDemo.Data.Item[] data = ItemSource.ToArray();
                    // Records that share the same stored DateTime form a block, and each record
                    // after the first gets the running sum of intervals added. For example three
                    // records at 10:00:00 with Interval 5 become 10:00:00, 10:00:05 and 10:00:10.
                    // A different DateTime starts a new block, records its index and resets the
                    // sum.
                    DateTime startTime = data[0].DateTime;
                    int interval = 0; double val = 0;
                    this.ItemsDevideInfo.Clear();
                    for (int i = 0; i < data.Length; i++)
                    {
                        // Temperatures arrive as Celsius text and are rewritten in the chosen
                        // unit; text that does not parse is left unchanged. This runs before the i
                        // == 0 skip, so the first item is converted too.
                        switch (currentTemperatureUnit)
                        {
                            case "℉":
                                if (double.TryParse(data[i].Temperature, out val))
                                {
                                    data[i].Temperature = (val * 9.0 / 5 + 32).ToString("F1");
                                }
                                break;
                            case "K":
                                if (double.TryParse(data[i].Temperature, out val))
                                {
                                    data[i].Temperature = (val + 273.15).ToString("F1");
                                }
                                break;
                            default:
                                break;
                        }
                        if (i == 0) continue;
                        // The comparison is made against the block's unmodified start time, so
                        // records that were already shifted do not break the block.
                        if (data[i].DateTime == startTime)
                        {
                            interval += data[i].Interval;
                            // The item's flag picks whether the summed interval counts
                            // milliseconds or seconds.
                            if (data[i].IsIntervalMillisecond)
                            {
                                data[i].DateTime = data[i].DateTime.AddMilliseconds(interval);
                            }
                            else
                            {
                                data[i].DateTime = data[i].DateTime.AddSeconds(interval);
                            }
                        }
                        else
                        {
                            this.ItemsDevideInfo.Add(i);
                            startTime = data[i].DateTime;
                            interval = 0;
                        }
                    }
                    var arrayData = new ObservableCollection<ZigBeeDemo.Data.Item>(data);
                    List<PressureData> pointList = new List<PressureData>();
                    for (int i = 0; i < arrayData.Count; i++)
                    {
                        var item = arrayData[i];

                        float pressure;
                        bool pressureOk = float.TryParse(item.Pressure, out pressure);
                        float temperture;
                        bool temperatureOk = float.TryParse(item.Temperature, out temperture);
                        // Each point starts as NaN for both values and is filled from the parsed
                        // text or from the previous kept point.
                        var point = new PressureData(item.DateTime, float.NaN, item.Unit, float.NaN, item.Interval, item.OriTValue);
                        if (!pressureOk)
                        {
                            // A value that does not parse takes the previous kept point's value.
                            // A leading value that does not parse stays NaN, and that point is dropped.
                            if (pointList.Count > 0) point.Pressure = pointList[pointList.Count - 1].Pressure;
                        }
                        else
                        {
                            point.Pressure = pressure;
                        }
                        if (!temperatureOk)
                        {
                            if (pointList.Count > 0) point.Temperature = pointList[pointList.Count - 1].Temperature;
                        }
                        else
                        {
                            point.Temperature = temperture;
                        }

                        // A point is kept only when both values are numbers.
                        if (!float.IsNaN(point.Pressure) && !float.IsNaN(point.Temperature))
                            pointList.Add(point);
                    }
                    // Dispatcher.Invoke is synchronous and ShowDialog is modal, so the worker
                    // waits here until the chart is closed and only then reaches the finally
                    // block.
                    var act = new ThreadStart(() =>
                    {
                        var chart = new ZigBeeDemo.ChartPreview(pointList, currentTemperatureUnit, this.DataContext as Node, this.ItemsDevideInfo);
                        chart.ShowDialog();
                    });
                    this.Dispatcher.Invoke(act);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
            }
            finally
            {
                // Progress text and bar are hidden only when data came back. When Export failed,
                // tbReading keeps the error message it set. The menu item is enabled again and the
                // upload flag cleared in every case.
                var act = new ThreadStart(() =>
                {
                    if (ok)
                    {
                        tbReading.Visibility = Visibility.Hidden;
                        pbPercent.Visibility = Visibility.Hidden;
                        tbPercent.Visibility = Visibility.Hidden;
                    }
                    cmItemDataExport.IsEnabled = true;
                });
                this.Dispatcher.Invoke(act);
                GlobalParameters.IsUploadThreadRunning = false;
            }
        }

        /// <summary>
        /// Each line of the file holds one decimal byte value. ISO-8859-1 maps every byte to one
        /// character, so Export can encode the string back into the same bytes, the same way it
        /// treats the device's reply. byte.Parse throws on a line that is not a number from 0 to
        /// 255.
        /// </summary>
        private string ReadLogDataFromTestFile(string filename)
        {
            List<byte> listData = new List<byte>();
            System.IO.StreamReader sr = new StreamReader(filename, Encoding.Default);
            String line;
            while ((line = sr.ReadLine()) != null)
            {
                listData.Add(byte.Parse(line.Trim()));
            }
            return Encoding.GetEncoding("ISO-8859-1").GetString(listData.ToArray());

        }

        /// <summary>
        /// Returns null after writing a reason to tbReading through the dispatcher. Step order:
        /// check the device, remember the logging state, stop the upload, stop logging, read the
        /// counts, download, ask again for missing packages, then decode the records.
        /// </summary>
        private List<ZigBeeDemo.Data.DataItem> Export(ZigBeeDemo.IModule module)
        {
            if (_device == null || _device.Enabled == false)
            {
                this.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    this.tbReading.Text = Properties.Resources.Message_Export_NoMaster;
                }));
                return null;
            }
            var wasLogging = false;
            // The state is used only when the reply has exactly four fields; any other shape
            // leaves wasLogging false, so logging is not restarted at the end.
            var lastState = this._device.GetLogInfo(module);
            if (lastState.Length == 4)
            {
                //0x1为正在记录 0x0为没记录
                wasLogging = lastState[1] == "1";
            }
            // Writes a trace line to the error log by wrapping the text in an Exception.
            ErrorLog.Exception(new Exception("Get the original logging state : " + DateTime.Now.ToString()));
            //停止采集在进行rtc校准时应不使RTC时间发生变化
            if (!this._device.StopLogUpload(module))
            {
                this.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    this.tbReading.Text = Properties.Resources.Message_Export_StopUploadFailed;
                }));
                return null;
            }

            // Logging is stopped before the try block opens. Failures up to here return without
            // the finally block, so logging is restarted only after this step has succeeded.
            if (!this._device.SetLogStatus(module, 0))
            {
                this.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    this.tbReading.Text = Properties.Resources.Message_Export_StopLogFailed;
                }));
                return null;
            }
            try
            {
                // Three fields are required and all must parse as integers. The second is the
                // number of packages to download and the third the number of records, which later
                // trims the decoded results.
                var dataCount = this._device.GetLogDataCount(module);
                if (dataCount.Length != 3)
                {
                    this.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        this.tbReading.Text = Properties.Resources.Message_Export_GetDataCountFailed;
                    }));
                    return null;
                }
                int reading = 0; int packageCount = 0; int count = 0;
                if (!int.TryParse(dataCount[0], out reading) || !int.TryParse(dataCount[1], out packageCount) || !int.TryParse(dataCount[2], out count))
                {
                    this.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        this.tbReading.Text = Properties.Resources.Message_Export_AnalysisDataCountFailed;
                    }));
                    return null;
                }

                if (IsNoteOriData)//添加日志
                {
                    string fileName = GlobalParameters.OriDataFilePath;
                    File.AppendAllText(fileName, "----------------------------------------------------------------------------");
                    File.AppendAllText(fileName, System.DateTime.Now.ToString() + "_Parameter:" + System.Environment.NewLine);
                    File.AppendAllLines(fileName, new List<string>() { "packageCount:" + packageCount.ToString(), "packageCount:" + module.MAC, " module.Address:" + module.Address
                    });
                    File.AppendAllText(fileName, "----------------------------------------------------------------------------");
                }

                // Set before the download starts and cleared by AsynExport's finally block; while
                // set, the setup menu stays closed.
                GlobalParameters.IsUploadThreadRunning = true;
                string data = string.Empty;
                if (IsDetectUploadMode)
                {
                    data = ReadLogDataFromTestFile("C:\\Users\\tester\\Desktop\\Test.txt");
                    module.MAC = "";
                    module.Address = "";
                    packageCount = 0;
                }
                else
                {
                    // Asks the device for all packageCount packages at once and receives them as
                    // one string.
                    data = this._device.GetLogData(module, packageCount);
                }

                // The reply must start with MAC, Address and the fixed ":F:OFSAP:1" text ending in
                // a null character; otherwise the download is reported as failed.
                string maxPatternValue = string.Format("{0}:{1}:F:OFSAP:1\0", module.MAC, module.Address);
                if (!data.StartsWith(maxPatternValue) || data.Length < maxPatternValue.Length)
                {
                    this.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        this.tbReading.Text = Properties.Resources.Message_Export_GetLogDataFailed;
                    }));

                    return null;
                }

                // Every package after the header is prefixed with "MAC:". Each prefix is replaced
                // with '┋' and the text split on it, so element 0 is whatever sits before the
                // first prefix and the loop below starts at 1.
                string maximumDataStr = data.Substring(maxPatternValue.Length, data.Length - maxPatternValue.Length).Replace(module.MAC + ":", "┋");

                var strDatas = maximumDataStr.Split(new char[] { '┋' });

                Dictionary<int, Package> dataReceives = new Dictionary<int, Package>();
                Type selectType = typeof(Package);
                int length = Marshal.SizeOf(selectType);

                for (int i = 1; i < strDatas.Length; i++)
                {
                    byte[] onePackage = Encoding.GetEncoding("ISO-8859-1").GetBytes(strDatas[i]);

                    // Pieces must be exactly 123 bytes, except the last piece, which is taken at
                    // any length.
                    if (onePackage.Length != 123 && i != strDatas.Length - 1)
                    {
                        continue;
                    }

                    // Only the first 82 bytes of a piece are copied, and a shorter last piece is
                    // zero-filled up to 82.
                    byte[] tmpData = new byte[82];
                    if (onePackage.Length > 82)
                    {
                        Array.Copy(onePackage, tmpData, tmpData.Length);
                    }
                    else
                    {
                        Array.Copy(onePackage, tmpData, onePackage.Length);
                    }
                    try
                    {
                        // The bytes are marshalled into Package through an unmanaged buffer that
                        // is freed in finally. A repeated package number keeps the first copy, and
                        // any parse exception skips the piece silently.
                        IntPtr structPtr = Marshal.AllocHGlobal(length);
                        try
                        {
                            Marshal.Copy(tmpData, 0, structPtr, tmpData.Length);
                            Package package = (Package)(Marshal.PtrToStructure(structPtr,
                                                                                                        selectType));
                            if (dataReceives.ContainsKey(package.PackageNum))
                            {
                                continue;
                            }
                            dataReceives.Add(package.PackageNum, package);
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(structPtr);
                        }
                    }
                    catch
                    {
                    }
                }
                bool keepResending = true;
                // Collects every package number from 1 to packageCount that the first reply did
                // not supply.
                List<int> noDataIndexs = new List<int>();
                for (int i = 1; i <= packageCount; i++)
                {
                    if (dataReceives.ContainsKey(i))
                    {
                        continue;
                    }
                    noDataIndexs.Add(i);
                }
                if (noDataIndexs.Count > 0)
                {
                    // More than 3000 missing packages ends the export with a message giving the
                    // count.
                    if (noDataIndexs.Count > 3000)
                    {
                        this.Dispatcher.Invoke(new ThreadStart(() =>
                        {
                            this.tbReading.Text = string.Format(Properties.Resources.Message_Export_LostDataPackage, noDataIndexs.Count);
                        }));
                        return null;
                    }
                    var node = module as ZigBeeDemo.Node;

                    // Firmware 1.8 or later can be asked for several packages in one request;
                    // older firmware is asked for them one at a time below.
                    if (node.VersionInfo.Major > 1 || (node.VersionInfo.Major == 1 && node.VersionInfo.Minor >= 8))
                    {
                        //没有数据的帧序变换为string的形式
                        List<int> specialDataIndex = noDataIndexs.ToList<int>();
                        // Each round sends the missing numbers in batches of ":n:m:..." strings of
                        // at most 47 characters; a number that would push the batch past 47 first
                        // flushes the batch. For example four-digit numbers take 5 characters
                        // each, so nine fit (45) and a tenth (50) would be sent in the next batch.
                        var specialRemoveIndex = -1;
                        do
                        {
                            specialRemoveIndex += 1;
                            StringBuilder sb = new StringBuilder();

                            string strPackage;
                            string maximumData;
                            List<string> specialData = new List<string>();
                            for (int i = 0; i < specialDataIndex.Count; i++)
                            {
                                if ((sb.Length + 1 + specialDataIndex[i].ToString().Length) > 47)
                                {
                                    // Reply pieces are split on the "MAC:" prefix the same way as
                                    // the first download, and empty pieces are removed before
                                    // parsing.
                                    strPackage = this._device.GetLogDataByPackageNumber(module, sb.ToString(), dataReceives.Count + specialData.Count, packageCount);
                                    maximumData = strPackage.Replace(module.MAC + ":", "┋");
                                    specialData.AddRange(maximumData.Split(new char[] { '┋' }).ToList<string>());
                                    for (int k = 0; k < specialData.Count; k++)
                                    {
                                        if (string.IsNullOrEmpty(specialData[k]))
                                        {
                                            specialData.RemoveAt(k);
                                        }
                                    }
                                    sb.Clear();
                                }
                                sb.Append(":" + specialDataIndex[i].ToString());
                                // The last number always flushes whatever is left in the batch.
                                if (i == specialDataIndex.Count - 1)
                                {
                                    strPackage = this._device.GetLogDataByPackageNumber(module, sb.ToString(), dataReceives.Count + specialData.Count, packageCount);
                                    maximumData = strPackage.Replace(module.MAC + ":", "┋");
                                    specialData.AddRange(maximumData.Split(new char[] { '┋' }).ToList<string>());
                                    for (int k = 0; k < specialData.Count; k++)
                                    {
                                        if (string.IsNullOrEmpty(specialData[k]))
                                        {
                                            specialData.RemoveAt(k);
                                        }
                                    }
                                }
                            }
                            // A piece that is not 123 bytes is skipped unless
                            // IsEnterTolerenceState is set; then a shorter piece is zero-padded to
                            // 123 and a longer one is passed on. The first 82 bytes are then
                            // marshalled as in the first pass, and duplicates keep the earlier
                            // copy.
                            for (int m = 0; m < specialData.Count; m++)
                            {
                                byte[] onePackage = Encoding.GetEncoding("ISO-8859-1").GetBytes(specialData[m]);
                                if (onePackage.Length != 123)
                                {
                                    if (IsEnterTolerenceState)
                                    {
                                        if (onePackage.Length < 123)
                                        {
                                            byte[] temp = new byte[123];
                                            onePackage.CopyTo(temp, 0);
                                            onePackage = temp;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                byte[] tmpData = new byte[82];
                                if (onePackage.Length > 82)
                                {
                                    Array.Copy(onePackage, tmpData, tmpData.Length);
                                }
                                else
                                {
                                    Array.Copy(onePackage, tmpData, onePackage.Length);
                                }
                                try
                                {
                                    IntPtr structPtr = Marshal.AllocHGlobal(length);
                                    try
                                    {
                                        Marshal.Copy(tmpData, 0, structPtr, tmpData.Length);
                                        Package package = (Package)(Marshal.PtrToStructure(structPtr,
                                                                                                                    selectType));
                                        if (dataReceives.ContainsKey(package.PackageNum))
                                        {
                                            continue;
                                        }
                                        dataReceives.Add(package.PackageNum, package);
                                    }
                                    finally
                                    {
                                        Marshal.FreeHGlobal(structPtr);
                                    }
                                }
                                catch { }
                            }
                            // The list to ask for again is rebuilt from the original missing
                            // numbers, minus those now held, and the rounds stop once dataReceives
                            // holds packageCount packages.
                            specialDataIndex = new List<int>();
                            for (int i = 0; i < noDataIndexs.Count; i++)
                            {
                                if (dataReceives.ContainsKey(noDataIndexs[i]))
                                {
                                    continue;
                                }
                                specialDataIndex.Add(noDataIndexs[i]);
                            }
                            if (dataReceives.Count == packageCount)
                            {
                                break;
                            }
                        }
                        while (specialRemoveIndex < 5);
                        // The loop ending with the counter at five counts as failure, and the
                        // export returns null.
                        if (specialRemoveIndex >= 5)
                        {
                            this.Dispatcher.Invoke(new ThreadStart(() =>
                            {
                                this.tbReading.Text = Properties.Resources.Message_Export_GetAppointedDataFailed;
                            }));
                            return null;
                        }
                    }
                    else
                    {
                        // Each missing package gets attempts with index 0 through 4, and reaching
                        // 5 fails the export. A reply of the wrong length or a duplicate package
                        // number moves on to the next attempt, and a new package ends the attempts
                        // for that number.
                        for (int i = 0; i < noDataIndexs.Count; i++)
                        {
                            if (!keepResending)
                            {
                                break;
                            }
                            int index = -1;
                            while (index <= 5)
                            {
                                index += 1;
                                if (index == 5)
                                {
                                    this.Dispatcher.Invoke(new ThreadStart(() =>
                                    {
                                        this.tbReading.Text = Properties.Resources.Message_Export_GetAppointedDataFailed;
                                    }));
                                    return null;
                                }
                                data = this._device.GetLogDataByPackageNumber(module, string.Format(":{0}", noDataIndexs[i]), dataReceives.Count, packageCount);
                                // The reply header "MAC:Address:F:OFSSP:n" and every "MAC:" prefix
                                // are removed, and the rest is treated as a single package.
                                maxPatternValue = string.Format("{0}:{1}:F:OFSSP:{2}", module.MAC, module.Address, noDataIndexs[i]);
                                maximumDataStr = data.Replace(maxPatternValue, string.Empty).Replace(module.MAC + ":", string.Empty); ;
                                byte[] onePackage = Encoding.GetEncoding("ISO-8859-1").GetBytes(maximumDataStr);
                                if (onePackage.Length != 123)
                                {
                                    if (IsEnterTolerenceState) //获取数据中，如果数据长度不足123，添满123个虚拟数据
                                    {
                                        if (onePackage.Length < 123)
                                        {
                                            byte[] temp = new byte[123];
                                            onePackage.CopyTo(temp, 0);
                                            onePackage = temp;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                byte[] tmpData = new byte[82];
                                Array.Copy(onePackage, tmpData, tmpData.Length);
                                try
                                {
                                    IntPtr structPtr = Marshal.AllocHGlobal(length);
                                    try
                                    {
                                        Marshal.Copy(tmpData, 0, structPtr, tmpData.Length);
                                        Package package = (Package)(Marshal.PtrToStructure(structPtr,
                                                                                                                    selectType));
                                        if (dataReceives.ContainsKey(package.PackageNum))
                                        {
                                            continue;
                                        }
                                        dataReceives.Add(package.PackageNum, package);
                                        break;
                                    }
                                    finally
                                    {
                                        Marshal.FreeHGlobal(structPtr);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.Exception(ex);
                                    this.Dispatcher.Invoke(new ThreadStart(() =>
                                    {
                                        this.tbReading.Text = Properties.Resources.Message_Export_AnalysisAppointedDataFailed;
                                    }));
                                    return null;
                                }
                            }
                        }
                    }
                }
                try
                {
                    // Joins each package's Data block in package-number order at 80 bytes per
                    // package. A gap in the numbering makes the lookup throw, and the catch below
                    // returns null.
                    byte[] one = new byte[80 * dataReceives.Count];

                    for (int i = 1; i <= dataReceives.Count; i++)
                    {
                        var p = dataReceives[i];
                        Array.Copy(p.Data, 0, one, (i - 1) * 80, p.Data.Length);
                    }
                    List<ZigBeeDemo.Data.DataItem> results = new List<DataItem>();
                    byte[] minData = null;
                    selectType = typeof(DataItem);
                    length = Marshal.SizeOf(selectType);
                    // A four-byte marker followed by an 8-byte header starts a block. Each later
                    // 7-byte record is placed after that header to form 15 bytes, which are
                    // marshalled as one DataItem. The loop stops when fewer than 8 bytes remain.
                    for (int i = 0; i < one.Length && i + 7 < one.Length; )
                    {
                        if (one[i] == 0xEB && one[i + 1] == 0xA5 && one[i + 2] == 0xA5 && one[i + 3] == 0xA7)
                        {
                            minData = new byte[8];
                            Array.Copy(one, i + 4, minData, 0, minData.Length);
                            // Header bytes 2 through 7 are turned from packed decimal nibbles into
                            // plain values; for example 0x59 becomes 5 * 10 + 9 = 59. The first
                            // two bytes are kept as they are.
                            for (int j = 2; j < minData.Length; j++)
                            {
                                int o = minData[j];
                                int w = ((o >> 4) * 10) + (o & 0xf); //0xFF ---> 15*10+15 = 165
                                minData[j] = (byte)w;
                            }

                            i = i + 4 + 8;
                            continue;
                        }
                        // Before the first marker minData is null, so Array.Copy throws inside the
                        // try; the record is logged and skipped and the scan moves on 7 bytes.
                        IntPtr structPtr = Marshal.AllocHGlobal(length);
                        try
                        {
                            byte[] selectData = new byte[15];
                            Array.Copy(minData, selectData, minData.Length);
                            Array.Copy(one, i, selectData, minData.Length, 7);
                            Marshal.Copy(selectData, 0, structPtr, selectData.Length);
                            ZigBeeDemo.Data.DataItem dataItem = (ZigBeeDemo.Data.DataItem)(Marshal.PtrToStructure(structPtr,
                                                                                                        selectType));
                            results.Add(dataItem);
                        }
                        catch (Exception ex)
                        {
                            ZigBeeDemo.ErrorLog.Exception(ex);
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(structPtr);
                        }
                        i = i + 7;
                    }
                    // Drops trailing records beyond the count reported by the device, such as
                    // decoded padding; for example with count 100 and 103 decoded records, the
                    // last three are removed.
                    while (results.Count > count && results.Count > 0)
                        results.RemoveAt(results.Count - 1);
                    return results;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            finally
            {
                // Logging is restarted if it was running before the export, also when the export
                // fails. A failed restart is written to the error log and does not fail the export.
                if (wasLogging)
                {
                    //重新开始记录
                    if (!this._device.SetLogStatus(module, 1))
                    {
                        ErrorLog.Exception(new Exception("Fail to restart logging : " + DateTime.Now.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Raised by the device during the download on the worker thread. The percentage is clamped
        /// to 0..100 and the shown current count is capped at the total; for example 45 of 60 shows
        /// "45/60  75%".
        /// </summary>
        void _device_DataReceiveEvent(double currentPackageCount, double totalPackageCount)
        {
            var percent = currentPackageCount * 100.0 / totalPackageCount;
            if (percent >= 100) percent = 100;
            if (percent < 0) percent = 0;

            var act = new ThreadStart(() =>
            {
                pbPercent.Value = (int)percent;
                tbPercent.Text = string.Format("{0}/{1}  {2}%", currentPackageCount < totalPackageCount ? currentPackageCount : totalPackageCount, totalPackageCount, (int)percent);
            });
            // Invoke waits for the UI thread, so each progress update finishes before the device
            // continues.
            this.Dispatcher.Invoke(act);
        }
        #endregion
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // FindResource throws when no resource named StoryboardHideData is in scope.
            var sb = (System.Windows.Media.Animation.Storyboard)this.FindResource("StoryboardHideData");
            sb.Begin();
        }

    }
}
