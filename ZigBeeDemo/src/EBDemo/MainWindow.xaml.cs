/*
 * Runs a wireless master and meter monitor. On Run, a background thread scans for the master, asks
 * the user for a radio channel, connects, and reads the module map. The UI thread then draws each
 * module as a movable control on a canvas, with lines linking parents to children, and starts a
 * second background thread. That thread polls pressure and other values, sends queued text
 * commands, and re-reads the map every few seconds. The threads share a few things: the channel
 * answer flag, plain-field copies of the two dependency properties, and the command and result
 * lists, which are only touched through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Interactivity;

using ZigBeeDemo;
using ZigBeeDemo.Behaviors;
using ZigBeeDemo.Properties;

namespace EBDemo
{
    public partial class MainWindow : Window
    {

        public MainWindow()
        {
            InitializeComponent();

            #region 与多语系无关的控制项
            // The command console is shown only when Globalization/Command is "true" in any letter
            // case, because the value is lowered first. Any other value hides all five controls.
            string iniFile = GlobalParameters.ProfileFilePath;
            if (!iProfile.GetValue("Globalization", "Command", iniFile).ToLower().Equals("true"))
            {
                this.txtCommand.Visibility = System.Windows.Visibility.Collapsed;
                this.txtBlockCommand.Visibility = System.Windows.Visibility.Collapsed;
                this.btnSendCommand.Visibility = System.Windows.Visibility.Collapsed;
                this.btnClear.Visibility = System.Windows.Visibility.Collapsed;
                this.lstCommand.Visibility = System.Windows.Visibility.Collapsed;
            }
            System.Version ver = GlobalParameters.AssemblyVersion;
            string language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
            // The title comes from a second profile in the startup folder's parent directory, not
            // from GlobalParameters.ProfileFilePath.
            this.Title = iProfile.GetValue("iWMN", "Model", System.Windows.Forms.Application.StartupPath + @"\..\Profile.ini");
            #endregion
        }
        /// <summary>
        /// This single shared device object is used from the UI thread and from both worker
        /// threads.
        /// </summary>
        public ZigBeeDevice Device = ZigBeeDevice.GetInstance();
        /// <summary>
        /// Holds the Node modules currently drawn, keyed by UniqueAddress. Closing the window walks
        /// it to restore each node's original refresh rate.
        /// </summary>
        private Dictionary<string, Node> nodeList = new Dictionary<string, Node>();
        /// <summary>
        /// Holds one Relation per drawn module, tying the module to its user control and its
        /// connecting lines. ShowUI reconciles it against each new module map.
        /// </summary>
        private RelationCollection _relations = new RelationCollection();
        /// <summary>
        /// Remembers each module's last canvas position and size by MAC. A module that drops out
        /// and comes back is placed where it was, not laid out again.
        /// </summary>
        private Dictionary<string, Coordinates> meterCoordinates = new Dictionary<string, Coordinates>();
        /// <summary>
        /// Commands typed by the user wait here. The polling thread reads the head and removes
        /// entries only through Dispatcher.Invoke.
        /// </summary>
        private ObservableCollection<string> _CommandQueues = new ObservableCollection<string>();
        /// <summary>
        /// Command replies, newest first, bound to lstCommand in OnInitialized.
        /// </summary>
        private ObservableCollection<string> _Results = new ObservableCollection<string>();
        /// <summary>
        /// Handshake between the search thread and the channel panel. Null means still waiting,
        /// true means Set was clicked, and false means Cancel was clicked. The search thread checks
        /// it every 50 ms.
        /// </summary>
        private bool? _channelConfigResult = null;

        #region 附加属性

        /// <summary>
        /// Defaults to 1. The change callback copies each new value into _ChannelNum, so the search
        /// thread can read the channel without calling GetValue off the UI thread.
        /// </summary>
        public static readonly DependencyProperty ChannelNumProperty = DependencyProperty.Register(
            "ChannelNum", typeof(int), typeof(MainWindow), new PropertyMetadata(1, ChannelNumPropertyChanged));
        private int _ChannelNum = 1;
        private static void ChannelNumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MainWindow owner = (MainWindow)d;
            owner._ChannelNum = (int)e.NewValue;
        }
        /// <summary>
        /// Master模块的无线发射频道
        /// </summary>
        public int ChannelNum
        {
            get { return (int)GetValue(ChannelNumProperty); }
            set
            {
                // Clamps to 1..15, so 16 becomes 15 and 0 becomes 1. Only callers of this setter
                // are clamped, such as the arrow handlers and ShowChannelConfig. The TwoWay
                // TextBox binding writes the dependency property directly.
                if (value > 15) value = 15;
                if (value < 1) value = 1;
                SetValue(ChannelNumProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 1 second. The change callback keeps _readIntevalSecond in step for AsynRun.
        /// </summary>
        public static readonly DependencyProperty ReadIntevalSecondProperty = DependencyProperty.Register(
            "ReadIntevalSecond", typeof(int), typeof(MainWindow), new PropertyMetadata(1, ReadIntevalSecondChanged));
        /// <summary>
        /// This is a plain-field copy of ReadIntevalSecond for the polling thread, kept in step by
        /// the change callback. It starts at the property's default of 1.
        /// </summary>
        private int _readIntevalSecond = 1;
        private static void ReadIntevalSecondChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MainWindow owner = (MainWindow)d;
            owner._readIntevalSecond = (int)e.NewValue;
        }
        /// <summary>
        /// 读取无线仪表压力值的时间间隔
        /// </summary>
        public int ReadIntevalSecond
        {
            get { return (int)GetValue(ReadIntevalSecondProperty); }
            set
            {
                // There is only a lower bound of 1, so clicking the down arrow at 1 leaves it at
                // 1. There is no upper limit.
                if (value < 1) value = 1;
                SetValue(ReadIntevalSecondProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Runs when initialization ends inside InitializeComponent, so the named controls exist
        /// here. It hides the channel panel, wires the log list and the two number boxes, and
        /// empties any design-time content from the canvas.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            this.Grid_SetChannel.Visibility = Visibility.Collapsed;
            // Items must be empty before ItemsSource is set, or WPF throws.
            this.lstCommand.Items.Clear();
            Binding bind = new Binding();
            bind.Source = _Results;
            this.lstCommand.SetBinding(ItemsControl.ItemsSourceProperty, bind);

            bind = new Binding("ReadIntevalSecond");
            bind.Source = this;
            bind.Mode = BindingMode.TwoWay;
            // PropertyChanged pushes every keystroke into the property, so the worker threads see
            // a new interval or channel without the box losing focus.
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.txtReadingIntervalSecond.SetBinding(TextBox.TextProperty, bind);

            bind = new Binding("ChannelNum");
            bind.Source = this;
            bind.Mode = BindingMode.TwoWay;
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.txtNum.SetBinding(TextBox.TextProperty, bind);

            this.CanvasModules.Children.Clear();
            base.OnInitialized(e);
        }

        /// <summary>
        /// Re-read from the profile on every access. Worker threads get it as their UI culture so
        /// the resource strings they show follow the chosen language.
        /// </summary>
        public string languageSelect
        {
            get
            {
                string selectLang = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                return selectLang;
            }
        }

        /// <summary>
        /// One button toggles between starting a search and stopping. When started, the button
        /// stays disabled until Run re-enables it on the UI thread. When stopping, IsStop is
        /// cleared before the device is disposed. If the polling loop then throws, its catch sees
        /// IsStop false and shows no lost-master warning.
        /// </summary>
        private void ucRunButton1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.ucRunButton1.IsStop)
            {
                this.ucRunButton1.IsEnabled = false;
                Thread th = new Thread(new ThreadStart(this.FindDeviceModule));
                th.CurrentUICulture = new CultureInfo(languageSelect);
                th.Name = "FindWMD_Thread";
                th.IsBackground = true;
                th.Start();
                this.lblState.Content = ZigBeeDemo.Properties.Resources.Message_SearchWirelessMaster;
            }
            else
            {
                this.ucRunButton1.IsStop = false;
                Device.Dispose();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Puts every drawn node back to its original refresh rate before releasing the device.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (var key in nodeList.Keys)
            {
                var node = nodeList[key];
                Device.UpdateRFRate(node, node.OriginalRefershRate);
            }
            Device.Dispose();
        }

        #region 设置无线模块的频道

        private void Border_Down_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.txtNum.IsFocused) this.btnCancel.Focus();
            // Goes through the clamping setter, so it cannot go below 1.
            this.ChannelNum--;
        }
        private void Border_Up_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.txtNum.IsFocused) this.btnCancel.Focus();
            this.ChannelNum++;
        }
        /// <summary>
        /// Only checks that the text parses as an integer; the binding has already copied the value
        /// into ChannelNum. On a parse failure the handshake stays null, so the search thread keeps
        /// waiting.
        /// </summary>
        private void btnSetChannel_Click(object sender, RoutedEventArgs e)
        {
            int num = 0;
            if (!int.TryParse(this.txtNum.Text.Trim(), out num))
            {
                this.txtNum.Focus();
                this.txtNum.SelectAll();
                this.tbErrorTip.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            this.tbErrorTip.Visibility = System.Windows.Visibility.Collapsed;
            this.Grid_SetChannel.Visibility = Visibility.Collapsed;
            // Releases the search thread's wait loop and lets it continue with the chosen channel.
            _channelConfigResult = true;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Grid_SetChannel.Visibility = Visibility.Collapsed;
            // Makes the search thread stop with isRun false, and Run then just re-enables the
            // button.
            _channelConfigResult = false;
        }
        #endregion

        #region 修改读取智能仪表的时间间隔

        private void Border_ReadingIntervalDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The clamping setter keeps this at 1 or more.
            this.ReadIntevalSecond--;
        }

        private void Border_ReadingIntervalUp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ReadIntevalSecond++;
        }
        #endregion

        #region 发送并显示命令行日志

        /// <summary>
        /// Blank input is ignored. Queued commands are sent only while AsynRun is looping.
        /// </summary>
        private void btnSendCommand_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtCommand.Text.Trim())) return;
            this._CommandQueues.Add(this.txtCommand.Text.Trim());
            e.Handled = true;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the shown replies; commands still waiting in the queue are kept.
            this._Results.Clear();
            e.Handled = true;
        }

        /// <summary>
        /// These let RunCommandQueues read and change the UI-owned queue and log through
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate string GetCommandHandle();
        private delegate void RemoveCommandHandle(string command, string result);

        #endregion

        #region 拖动Canvas

        /// <summary>
        /// The pointer position and canvas margin taken when a drag starts; moves are measured
        /// against them.
        /// </summary>
        private Point _beginPoint;
        private Thickness _canvasModulesMargin;
        private void scrollViewer1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Drags only when the press lands on the viewer itself, not on a module control, which
            // has its own move behavior.
            if (e.Source != scrollViewer1) return;
            this.Cursor = Cursors.Hand;
            _beginPoint = e.GetPosition(scrollViewer1);
            _canvasModulesMargin = CanvasModules.Margin;
            // Capture keeps move events coming even when the pointer leaves the viewer.
            this.scrollViewer1.CaptureMouse();
        }

        private void scrollViewer1_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.scrollViewer1.ReleaseMouseCapture();
            this.Cursor = Cursors.Arrow;
        }

        private void scrollViewer1_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.scrollViewer1.IsMouseCaptured || e.OriginalSource != this.scrollViewer1) return;
            Point p = e.GetPosition(scrollViewer1);
            Vector v = p - _beginPoint;
            Thickness th = CanvasModules.Margin;
            // The new margin is the start margin plus the pointer delta. For example, a start Left
            // of 10 and a drag from x=100 to x=130 gives Left 40.
            th.Left = _canvasModulesMargin.Left + v.X;
            th.Top = _canvasModulesMargin.Top + v.Y;
            CanvasModules.Margin = th;
        }
        #endregion

        /// <summary>
        /// 读取设备状态
        /// </summary>
        private void FindDeviceModule()
        {
            try
            {
                bool bSearchResult;
                bool isRun = true;

                #region 1. 寻找WMD设备
                if (!Device.ScanWMD(out bSearchResult))
                {
                    isRun = false;
                    this.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        this.lblState.Content = ZigBeeDemo.Properties.Resources.Message_FailToFindMaster;
                    }));
                }
                #endregion

                #region 2. 设置频道

                int rf = -1;
                if (isRun)
                {
                    // The flag is reset before the panel is shown, so an answer left over from an
                    // earlier run cannot skip the wait.
                    this._channelConfigResult = null;
                    rf = Device.ReadChannel();
                    this.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        this.lblState.Content = ZigBeeDemo.Properties.Resources.Message_SettingChannel;
                    }));
                    // ShowChannelConfig passes the device's channel through the clamping setter.
                    // If the device reports 20, the panel shows 15. Then rf is not equal to
                    // _ChannelNum, so Connect(15) runs even when the user just clicks Set.
                    this.Dispatcher.Invoke(new ShowChannelConfigHandle(this.ShowChannelConfig), rf);

                    // There is no timeout; the thread waits as long as the panel is left
                    // unanswered.
                    while (true)
                    {
                        if (this._channelConfigResult != null)
                        {
                            if (_channelConfigResult != true) isRun = false;
                            break;
                        }
                        Thread.Sleep(50);
                    }
                }
                // Connects only when the chosen channel differs from the one read from the device.
                if (isRun && rf != this._ChannelNum)
                {
                    if (Device.Connect(_ChannelNum))
                    {
                        rf = this._ChannelNum;
                    }
                    else
                    {

                        // On a conflict the user is warned and asked again. Confirming proceeds to
                        // step 3 with isRun still true; cancelling stops the run.
                        if (Device.IsChannelConflict())
                        {
                            MessageBox.Show(ZigBeeDemo.Properties.Resources.ChannelIsConflick, ZigBeeDemo.Properties.Resources.Warning, MessageBoxButton.OK, MessageBoxImage.Error);
                            this._channelConfigResult = null;
                            rf = Device.ReadChannel();
                            this.Dispatcher.Invoke(new ShowChannelConfigHandle(this.ShowChannelConfig), rf);

                            while (true)
                            {
                                if (this._channelConfigResult != null)
                                {
                                    if (_channelConfigResult != true) isRun = false;
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }
                        else isRun = false;
                    }
                }
                #endregion

                #region 3. 读测试仪的24个字节的信息
                if (isRun)
                {
                    if (!Device.EanbledMAC()) isRun = false;
                }
                #endregion

                #region 4. 读所有的设备
                List<IModule> imlist = null;
                if (isRun)
                {
                    this.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        this.lblState.Content = ZigBeeDemo.Properties.Resources.Message_SearchWilressMeterDevice;
                    }));
                    // The list read here is what Run and ShowUI draw first.
                    imlist = Device.ReadModuleMapping();
                }
                #endregion

                #region 5. 显示设备状态
                // Hands control back to the UI thread whether or not the steps succeeded.
                this.Dispatcher.Invoke(new ShowModulesHandle(Run), imlist, isRun);
                #endregion
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                MessageBox.Show(ex.Message, ZigBeeDemo.Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                // Calls Run with a null list and false, so the button becomes usable again after
                // an error.
                this.Dispatcher.Invoke(new ShowModulesHandle(Run), null, false);
            }
        }
        /// <summary>
        /// 显示频道设置界面
        /// </summary>
        /// <param name="channel"></param>
        private void ShowChannelConfig(int channel)
        {
            // Uses the clamping setter, so a channel outside 1..15 from the device is shown
            // clamped.
            this.ChannelNum = channel;
            this.Grid_SetChannel.Visibility = Visibility.Visible;
        }
        private delegate void ShowChannelConfigHandle(int channel);
        /// <summary>
        /// 设置线程委托
        /// </summary>
        private delegate void ShowModulesHandle(List<IModule> modules, bool isRun);

        /// <summary>
        /// 显示系统结构
        /// </summary>
        /// <param name="modules"></param>
        private void Run(List<IModule> modules, bool isRun)
        {
            try
            {
                // A failed search only re-enables the button and leaves the canvas as it was.
                if (!isRun)
                {
                    this.ucRunButton1.IsEnabled = true;
                    return;
                }
                this.ShowUI(modules, isRun);
                this.ucRunButton1.IsEnabled = true;
                this.ucRunButton1.IsStop = true;
                // Polling starts only after the first layout, so the first remap in AsynRun
                // compares against controls already on the canvas.
                Thread th = new Thread(new ThreadStart(this.AsynRun));
                th.CurrentUICulture = new CultureInfo(languageSelect);
                th.Name = "ShowUI_Thread";
                th.IsBackground = true;
                th.Start();
                // Invoke from the UI thread runs the lambda at once, so the status text is cleared
                // before Run returns.
                this.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    this.lblState.Content = string.Empty;
                }));
            }
            catch { }
        }

        /// <summary>
        /// 对模块进行排列展示
        /// </summary>
        /// <param name="modules"></param>
        /// <param name="isRun"></param>
        private void ShowUI(List<IModule> modules, bool isRun)
        {
            // Brings the canvas in line with a new module map. Known modules are updated in place,
            // new ones get a control and a position, and missing ones are removed with their
            // lines. It then sets the drawing order and the canvas size, and saves where each
            // control now is.
            if (modules == null) return;
            List<Relation> add = new List<Relation>();
            List<Relation> notExist = new List<Relation>();
            // Starts with every drawn relation marked missing; each one found in the new list is
            // struck off.
            foreach (Relation rel in _relations) notExist.Add(rel);
            foreach (IModule module in modules)
            {
                Relation rel = _relations[module];
                // A module already drawn keeps its control; only its MAC, parent MAC and, for the
                // computer, the shown channel are refreshed.
                if (notExist.Contains(rel))
                {
                    rel.MAC = module.MAC;
                    rel.Module.ParentMAC = module.ParentMAC;
                    if (rel.Module is Computer) ((Computer)rel.Module).Channel = ChannelNum.ToString();
                    notExist.Remove(rel);
                }
                else
                {
                    UserControl uc = null;
                    // Computer maps to ucComputer and Slave to ucMaster, both 128 square. Node
                    // maps to ucSlave, 160 square, which gets DeviceSelect as its click callback.
                    // Modules of any other type get no control and are not tracked.
                    if (module is Computer)
                    {
                        uc = new ucComputer { DataContext = module, Width = 128, Height = 128 };
                    }
                    else if (module is Slave)
                    {
                        uc = new ucMaster { DataContext = module, Width = 128, Height = 128 };
                    }
                    else if (module is Node)
                    {
                        uc = new ucSlave(Device, DeviceSelect) { DataContext = module, Width = 160, Height = 160 };
                        // The contains check keeps a second Node with the same address from making
                        // Add throw.
                        if (!nodeList.Keys.Contains(((Node)module).UniqueAddress))
                        {
                            nodeList.Add(((Node)module).UniqueAddress, (Node)module);
                        }
                    }
                    if (uc != null)
                    {
                        Relation relation = new Relation(module) { UserControl = uc };
                        _relations.Add(relation);
                        add.Add(relation);
                        // Attach behavior
                        FrameworkElementMoveBehavior move = new FrameworkElementMoveBehavior();
                        // Lets the user drag this module's control around the canvas.
                        move.Attach(uc);
                    }
                }
            }
            // 移除已经断开连接的模块。
            foreach (var rel in notExist)
            {
                Relation notExistModule = rel;
                foreach (Relation r in _relations)
                {
                    // Unlinks the lost module from every parent's child list before its relation
                    // is dropped.
                    if (r.Module.Children.Contains(notExistModule))
                    {
                        r.Module.Children.Remove(notExistModule);
                    }
                }
                _relations.Remove(rel);
                this.nodeList.Remove(rel.Module.UniqueAddress);
                if (this.CanvasModules.Children.Contains(notExistModule.UserControl))
                    this.CanvasModules.Children.Remove(notExistModule.UserControl);
                if (notExistModule.EndPoint != null && this.CanvasModules.Children.Contains(notExistModule.EndPoint.Line))
                    this.CanvasModules.Children.Remove(notExistModule.EndPoint.Line);
                // For each line that started at the lost module, any child whose incoming line was
                // that line is redrawn from the lost module's parent. The old line is then taken
                // off the canvas, so children stay linked.
                foreach (var beginPoint in notExistModule.BeginPoints)
                {
                    foreach (Relation rr in notExistModule.Collection)
                    {
                        if (rr.EndPoint != null && rr.EndPoint.Line == beginPoint)
                        {
                            var line = _relations.NewLine(_relations.GetParent(notExistModule), rr);
                            if (line != null) this.CanvasModules.Children.Add(line);
                        }
                    }
                    if (CanvasModules.Children.Contains(beginPoint))
                        CanvasModules.Children.Remove(beginPoint);
                }
            }
            // 加入新增的模块
            foreach (var rel in add)
            {
                // The module is flagged as new for its control before it is placed.
                rel.Module.IsNew = true;
                Relation notAdd = rel;
                this.CanvasModules.Children.Add(notAdd.UserControl);

                Relation parentUC = _relations.GetParent(notAdd);
                // A module with no known parent hangs under the computer's relation.
                if (parentUC == null) parentUC = _relations.GetComputerKey();
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                // When the parent is the module itself, as with the computer, the parent offsets
                // stay 0.
                if (parentUC != null && parentUC.MAC != notAdd.MAC)
                {
                    if (!parentUC.Module.Children.Contains(notAdd)) parentUC.Module.Children.Add(notAdd);
                    UserControl parent = parentUC.UserControl;
                    left = Canvas.GetLeft(parent);
                    top = Canvas.GetTop(parent);
                    // ActualWidth and ActualHeight are 0 before the first layout, so the set Width
                    // and Height are used instead. A Left or Top never set reads NaN and is
                    // treated as 0.
                    width = parent.ActualWidth != 0 ? parent.ActualWidth : parent.Width;
                    height = parent.ActualHeight != 0 ? parent.ActualHeight : parent.Height;
                    if (double.IsNaN(left)) left = 0;
                    if (double.IsNaN(top)) top = 0;
                }
                double curWidth = 0, curHeight = 0, curLeft = 0, curTop = 0;
                if (this.meterCoordinates.ContainsKey(notAdd.MAC))
                {
                    curWidth = this.meterCoordinates[notAdd.MAC].W;
                    curHeight = this.meterCoordinates[notAdd.MAC].H;
                    curLeft = this.meterCoordinates[notAdd.MAC].X;
                    curTop = this.meterCoordinates[notAdd.MAC].Y;
                }
                else
                {
                    curWidth = notAdd.UserControl.ActualWidth != 0 ? notAdd.UserControl.ActualWidth : notAdd.UserControl.Width;
                    curHeight = notAdd.UserControl.ActualHeight != 0 ? notAdd.UserControl.ActualHeight : notAdd.UserControl.Height;
                    // New modules go in a row one parent-width plus 100 apart, one parent-height
                    // plus 100 below the parent. Count already includes this module. For a
                    // 128-wide computer at (0,0), its first child lands at left 228 and top 228,
                    // and its second at left 456.
                    curLeft = parentUC.Module.Children.Count * (width + 100) + left;
                    curTop = notAdd.Module is Computer ? top : height + 100 + top;
                    Coordinates coordinates = new Coordinates(curLeft, curTop, curWidth, curHeight);
                    this.meterCoordinates.Add(notAdd.MAC, coordinates);
                }

                Canvas.SetLeft(notAdd.UserControl, curLeft);
                Canvas.SetTop(notAdd.UserControl, curTop);

                var li = _relations.NewLine(parentUC, notAdd);
                if (li != null) this.CanvasModules.Children.Add(li);
                // Children that name this module as parent lose their old incoming line and get
                // one drawn from this module.
                foreach (Relation r in notAdd.Collection)
                {
                    if (r.Module.ParentMAC == notAdd.MAC)
                    {
                        if (r.EndPoint != null) this.CanvasModules.Children.Remove(r.EndPoint.Line);
                        li = _relations.NewLine(notAdd, r);
                        if (li != null) this.CanvasModules.Children.Add(li);
                    }
                }
            }
            _relations.UpdateLines();

            // Lines get z 0, 1, 2 and so on, and controls get Count minus their order. With 3
            // lines and 2 controls, Count is 5, so the lines get 0–2 and the controls 5 and 4.
            // Every control is drawn above every line.
            int z = 0;
            int z2 = 0;
            double newWidth = 0;
            double newHeigth = 0;
            foreach (FrameworkElement fe in CanvasModules.Children)
            {
                if (fe is Line)
                {
                    Panel.SetZIndex(fe, z++);
                }
                else
                {
                    Panel.SetZIndex(fe, CanvasModules.Children.Count - (z2++));
                }
                // An element with no Canvas.Left or Top reads NaN, and comparisons with NaN are
                // false, so it does not grow the size.
                double f_right = Canvas.GetLeft(fe) + fe.ActualWidth;
                double f_bottom = Canvas.GetTop(fe) + fe.ActualHeight;
                if (newWidth < f_right) newWidth = f_right;
                if (newHeigth < f_bottom) newHeigth = f_bottom;
            }
            // The canvas is never smaller than the viewer, so scrollbars appear only when modules
            // reach past it.
            if (this.scrollViewer1.ActualWidth > newWidth) newWidth = this.scrollViewer1.ActualWidth;
            if (this.scrollViewer1.ActualHeight > newHeigth) newHeigth = this.scrollViewer1.ActualHeight;
            CanvasModules.Width = newWidth;
            CanvasModules.Height = newHeigth;

            // Saves the current spot of every control, including ones the user has dragged, so a
            // module that drops out and returns comes back there. Each relation's MAC must already
            // be a key, which the add loop above ensures.
            foreach (Relation relation in this._relations)
            {
                var relationKey = relation;
                this.meterCoordinates[relationKey.MAC].X = Canvas.GetLeft(relationKey.UserControl);
                this.meterCoordinates[relationKey.MAC].Y = Canvas.GetTop(relationKey.UserControl);
                this.meterCoordinates[relationKey.MAC].W = relationKey.UserControl.ActualWidth;
                this.meterCoordinates[relationKey.MAC].H = relationKey.UserControl.ActualHeight;
            }

        }

        /// <summary>
        /// 启动线程，持续更新压力值
        /// </summary>
        private void AsynRun()
        {
            // Loops every 50 ms until something throws. A missing master is turned into an
            // exception so that it leaves through the same catch.
            try
            {
                DateTime dtCount = DateTime.Now;
                // MinValue makes the first pressure read happen on the first pass.
                DateTime dtUpdate = DateTime.MinValue;
                DateTime dtOtherdate = DateTime.Now;
                while (true)
                {
                    Thread.Sleep(50);
                    if (!Device.Device.IsAttached)
                    {
                        throw new Exception("Wireless Master is missing !");
                    }
                    RunCommandQueues();
                    // Reads the plain-field copy, so a changed interval counts from the next pass.
                    // With 2 seconds, pressure is read about every 2 s, and other values after
                    // more than 6 s.
                    if ((DateTime.Now - dtUpdate).TotalSeconds >= this._readIntevalSecond)
                    {
                        UpdatePressure();
                        dtUpdate = DateTime.Now;
                    }
                    if ((DateTime.Now - dtOtherdate).TotalSeconds > this._readIntevalSecond * 3)
                    {
                        UpdateOther();
                        dtOtherdate = DateTime.Now;
                    }
                    // Every 5 seconds the module map is re-read and ShowUI runs on the UI thread
                    // to add or remove controls.
                    if ((DateTime.Now - dtCount).TotalSeconds > 5)
                    {
                        dtCount = DateTime.Now;
                        List<IModule> imlist = Device.ReadModuleMapping();
                        this.Dispatcher.Invoke(new ShowModulesHandle(this.ShowUI), imlist, true);
                    }
                }
            }
            catch
            {
                bool isMasterLost = false;
                // IsStop is still true only if the user did not press stop. In that case the user
                // is warned and the button and device are reset on the UI thread.
                this.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    isMasterLost = this.ucRunButton1.IsStop;
                }));
                if (isMasterLost)
                {
                    MessageBox.Show(ZigBeeDemo.Properties.Resources.MasterIsLost, ZigBeeDemo.Properties.Resources.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    this.Dispatcher.Invoke(new ThreadStart(() =>
                    {
                        this.ucRunButton1.IsStop = false;
                        Device.Dispose();
                    }));
                }
            }
        }

        private void UpdateOther()
        {
            // Each relation updates itself from the device on this worker thread and reports line
            // state through UpdateLineColor.
            foreach (Relation relation in _relations)
            {
                relation.Update(Device, UpdateType.Other, UpdateLineColor);
            }
        }

        private void UpdatePressure()
        {
            foreach (Relation relation in _relations)
            {
                relation.Update(Device, UpdateType.Pressure, UpdateLineColor);
            }
        }

        /// <summary>
        /// The Line belongs to the UI thread, so the stroke is set through Invoke, which waits
        /// until it is applied. Red marks an error and blue marks normal.
        /// </summary>
        private void UpdateLineColor(bool isError, Line line)
        {
            Relation.UpdateLineColorHandle handle = (bool error, Line l) =>
            {
                if (error)
                {
                    l.Stroke = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    l.Stroke = System.Windows.Media.Brushes.Blue;
                }
            };
            this.Dispatcher.Invoke(handle, isError, line);
        }

        /// <summary>
        /// Sends queued commands one at a time until the queue is empty, so commands added
        /// meanwhile go out in the same call. An empty string from the head read means the queue is
        /// empty.
        /// </summary>
        private void RunCommandQueues()
        {
            GetCommandHandle getCommandHandle = () =>
            {
                if (_CommandQueues.Count == 0) return string.Empty;
                else return this._CommandQueues[0];

            };
            RemoveCommandHandle removeCommandHandle = (string command, string result) =>
            {
                // Removing by value drops the first equal entry, which is the head just sent, even
                // if the same command was queued twice.
                if (this._CommandQueues.Contains(command)) this._CommandQueues.Remove(command);
                // Blank replies are not logged; others go to the top of the list.
                if (!string.IsNullOrEmpty(result)) this._Results.Insert(0, result);
            };
            while (true)
            {
                object res = this.Dispatcher.Invoke(getCommandHandle);
                string command = Convert.ToString(res);
                if (string.IsNullOrEmpty(command)) return;
                // Line breaks and NUL characters are stripped so each reply shows as one line.
                string result = Device.SendCmd(command, 5100, 100).Replace("\r\n", string.Empty).Replace("\0", string.Empty);
                this.Dispatcher.Invoke(removeCommandHandle, command, result);
            }
        }

        /// <summary>
        /// Called when a node control is clicked; it writes that module's MAC and Address into the
        /// command box. Text with three or fewer colon parts is left unchanged.
        /// </summary>
        private void DeviceSelect(IModule module)
        {
            string[] letters = txtCommand.Text.Split(':');
            if (letters.Length > 3)
            {
                // One leading field is replaced. With MAC m and Address a, "X:R:1:2" becomes
                // "m:a:R:1:2".
                if (letters[1] == "R" || letters[1] == "W")
                {
                    List<string> list = new List<string>();
                    list.AddRange(letters);
                    list.RemoveAt(0);
                    list.Insert(0, module.Address);
                    list.Insert(0, module.MAC);
                    txtCommand.Text = string.Join(":", list.ToArray());
                }
                else if (letters[2] == "R" || letters[2] == "W")
                {
                    List<string> list = new List<string>();
                    list.AddRange(letters);
                    list.RemoveAt(0);
                    list.RemoveAt(0);
                    list.Insert(0, module.Address);
                    list.Insert(0, module.MAC);
                    txtCommand.Text = string.Join(":", list.ToArray());
                }
                else
                {
                    // With no R or W in the second or third place, the text becomes only "m:a".
                    List<string> list = new List<string>();
                    list.Insert(0, module.Address);
                    list.Insert(0, module.MAC);
                    txtCommand.Text = string.Join(":", list.ToArray());
                }
            }
        }
    }
}
