/*
 * Test window that finds a wireless master HID device by vendor ID, product ID and manufacturer
 * string, then polls it on a background thread to discover gauges and refresh their readings. The
 * polling loop first makes sure a radio channel is set and a short address is assigned. It then
 * parses gauge records from GetMeters and adds each new gauge to gaugeList, the collection bound
 * to the list box. Every pass re-reads pressure, temperature and signal strength for all known
 * gauges, counting and logging each failed read through FileManager.ExportData. UI and collection
 * updates are marshalled through Dispatcher.Invoke, and the shared stop flag ends the loop when
 * the window closes or a channel conflict is seen.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using Selbera.HID;
using System.Management;

namespace UpdateWMDToHID
{
    /// <summary>
    /// TestHID.xaml 的交互逻辑
    /// </summary>
    public partial class TestHID : Window
    {
        /// <summary>
        /// Bound as the list box's ItemsSource, so additions are made inside Dispatcher.Invoke on
        /// the UI thread.
        /// </summary>
        ObservableCollection<UC_HID> gaugeList = new ObservableCollection<UC_HID>();
        /// <summary>
        /// Set by the UI thread and by the polling thread, and checked by the loop at the start of
        /// each pass. Setting it to true ends the loop after the current pass.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Wrapper around the selected HID device, replaced on each scan.
        /// </summary>
        WMDHID wmdHID = null;
        /// <summary>
        /// Holds the most recent polling thread.
        /// </summary>
        Thread receiveDataThread = null;
        public TestHID()
        {
            InitializeComponent();
            lstbGauge.ItemsSource = gaugeList;
        }
        /// <summary>
        /// 轮询监控量测设备
        /// </summary>
        private void ReceiveData()
        {
            // Local to this thread run, so each new scan repeats the channel and short-address
            // setup.
            bool SetShortaddress = false;
            try
            {
                while (!stop)
                {
                    // The 20 ms pause per pass limits CPU use. Each pass also performs three reads
                    // per known gauge, so refresh slows as gauges are added.
                    Thread.Sleep(20);//延迟减慢轮询速度，降低CPU占有率
                    if (!SetShortaddress)
                    {
                        // A channel of 0 is treated as unset. The value typed in txtChannel is
                        // read on the UI thread and written to the device, and the pass restarts
                        // so the next pass reads the channel back. int.Parse throws on non-numeric
                        // text, which ends the loop through the catch below.
                        int channel = wmdHID.ReadChannel();
                        if (channel == 0)
                        {
                            string tempChannel = string.Empty;
                            this.Dispatcher.Invoke(new ThreadStart(() =>
                            {
                                tempChannel = txtChannel.Text;
                            }));
                            int channelValue = int.Parse(tempChannel);
                            wmdHID.SetChannel(channelValue);
                            continue;
                        }
                        else
                        {
                            // Otherwise the device's current channel is shown in the text box.
                            this.Dispatcher.Invoke(new ThreadStart(() =>
                            {
                                txtChannel.Text = channel.ToString();
                            }));

                            //读取拨码开关，判断是否设置了地址；通过HID库进行设置短地址的操作
                            if (wmdHID.ReadNetJoined() && wmdHID.SetShortAddress())
                            {
                                // Setup counts as done only when ReadNetJoined and SetShortAddress
                                // both return true. SetShortAddress is skipped when ReadNetJoined
                                // is false, and setup is retried on the next pass.
                                SetShortaddress = true;//是否已经设置短地址 
                            }
                            else if (wmdHID.IsChannelConflict())
                            {
                                // A channel conflict shows a blocking message box from this thread
                                // and sets stop, so the loop ends without reading meters.
                                MessageBox.Show("Warning : Channel conflict!");
                                stop = true;
                                continue;
                            }
                        }
                    }

                    // Each line is a colon-separated record. The fields used are 0 (record type),
                    // 1 (address), 2 (MAC, optionally 0x-prefixed), 4 (connect flag) and 6 (the
                    // unique address that identifies a gauge).
                    string[] meters = wmdHID.GetMeters();//读取到所有的数据
                    foreach (var m in meters)
                    {
                        if (m.Trim().Equals(""))
                        {
                            continue;
                        }

                        string[] propertys = m.Split(':');//把数据通过“：”进行拆分
                        // Records with fewer than 7 fields are skipped, so indexing up to field 6
                        // stays in range.
                        if (propertys.Length < 7)
                        {
                            continue;
                        }

                        int count = 0;
                        this.Dispatcher.Invoke(new ThreadStart(() =>
                                {
                                    // Duplicates are detected by the unique address in field 6. A
                                    // gauge already in the list is not added again; it is
                                    // refreshed in the loop below instead.
                                    count = gaugeList.Where(g => g.UniqueAddress == propertys[6]).Count();//根据唯一的通道，判断在集合中已经存在这个设备
                                }));
                        if (count > 0)
                        {
                            continue;
                        }

                        //判断设备类型Device:0A:0x00:0x500d030045063532:01:00:02A938B0>
                        if (propertys[0].ToLower() == "device" && propertys[4] == "01")//连接
                        {
                            // Only records of type device (case-insensitive) with connect flag 01
                            // create gauges. For the sample above this gives Address 0A, MAC 00
                            // once the 0x prefix is removed, and UniqueAddress 02A938B0>.
                            this.Dispatcher.Invoke(new ThreadStart(() =>
                            {
                                //根据设备解析几个要素
                                UC_HID gauge = new UC_HID();////设备的基本信息
                                gauge.UniqueAddress = propertys[6];
                                gauge.Address = propertys[1];
                                if (propertys[2].Contains("0x"))
                                    gauge.MAC= propertys[2].Remove(0, 2);
                                else
                                    gauge.MAC = propertys[2];

                                #region 读取压力
                                // Initial readings are taken while the gauge is built. A failed
                                // read here leaves that property unset and is not counted in
                                // LostCounts.
                                string val = string.Empty;
                                
                                if (wmdHID.ReadPressure(gauge, out val))
                                {
                                    gauge.Pressure = val;//成功，则放入到所要显示的属性中
                                }
                                #endregion

                                #region 读取温度
                                if (wmdHID.ReadTemperature(gauge, out val))
                                {
                                    gauge.Temperature = val;
                                }
                                #endregion

                                #region 读取信号强度
                                int valL = 0;
                                if (wmdHID.ReadWirelessSignalStrength(gauge, out valL))
                                {
                                    gauge.Wireless = valL;
                                }
                                #endregion

                                // Adding inside the dispatcher call means the bound collection
                                // changes only on the UI thread.
                                gaugeList.Add(gauge);
                            }));
                        }
                    }

                    // Refreshes every gauge known so far, including ones added in this pass. Each
                    // refresh runs in its own Dispatcher.Invoke, so the HID reads execute on the
                    // UI thread.
                    foreach (var gauge in gaugeList)//对每个设备进行判断
                    {
                        this.Dispatcher.Invoke(new ThreadStart(() =>
                        {
                            // TimeCost is the time elapsed since the gauge's startTime.
                            gauge.TimeCost = DateTime.Now - gauge.startTime;
                            #region 读取压力值
                            string val = string.Empty;
                            if (wmdHID.ReadPressure(gauge, out val))
                            {
                                //成功，则放入到所要显示的属性中
                                gauge.Pressure = val;
                            }
                            else
                            {
                                // Each failed read adds one to LostCounts and appends a line of
                                // the form MAC,count,quantity,time to the log. The format hh is
                                // the 12-hour clock and ff is hundredths of a second, for example
                                // 00,3,Pressure,02:15:07:42.
                                gauge.LostCounts += 1;
                                FileManager.ExportData(string.Format("{0},{1},Pressure,{2}", gauge.MAC, gauge.LostCounts, DateTime.Now.ToString("hh:mm:ss:ff")));
                            }
                            #endregion

                            #region 读取温度
                            if (wmdHID.ReadTemperature(gauge, out val))
                            {
                                gauge.Temperature = val;
                            }
                            else
                            {
                                gauge.LostCounts += 1;
                                FileManager.ExportData(string.Format("{0},{1},Temperature,{2}", gauge.MAC, gauge.LostCounts, DateTime.Now.ToString("hh:mm:ss:ff")));
                            }
                            #endregion

                            #region 读取信号强度
                            int valL = 0;
                            if (wmdHID.ReadWirelessSignalStrength(gauge, out valL))
                            {
                                gauge.Wireless = valL;
                            }
                            else
                            {
                                gauge.LostCounts += 1;
                                FileManager.ExportData(string.Format("{0},{1},Wireless,{2}", gauge.MAC, gauge.LostCounts, DateTime.Now.ToString("hh:mm:ss:ff")));
                            }
                            #endregion
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from int.Parse or a device read, ends polling after
                // the message is shown.
                MessageBox.Show(string.Format("ReceiveData Thread :\r\n{0}\r\n{1}", ex.Message, ex.StackTrace));
            }

            // Runs whether the loop ended through stop or through an exception, so the user can
            // scan again.
            this.Dispatcher.Invoke(new ThreadStart(() =>
            {
                btnScan.IsEnabled = true;
            }));
        }

        /// <summary>
        /// 扫描HID设备WMD
        /// </summary>
        public void ScanHIDDevices()
        {
            //Enumerate HID device's attributes
            List<HidDeviceAttributes> devices = HidDevice.Enumerate();

            //Find the HID device whose Manufacturer is Telveria and Vid=0x1FC9, Pid=0x9003
            var theDevices = from x in devices
                             where x.Vid == 0x1FC9 && x.Pid == 0x9003 && x.Manufacturer.Trim().Equals("Telveria", StringComparison.InvariantCultureIgnoreCase)
                             select x;

            // Enumerated HID devices are filtered by vendor ID, product ID and a trimmed,
            // case-insensitive manufacturer match. If none match, the user is told and no thread
            // starts; if several match, the first is used.
            if (theDevices.Count() == 0)
            {
                MessageBox.Show("Wireless Master Not Found.");
                return;
            }

            HidDevice dev = new HidDevice(theDevices.First());
            //Register an event handler when hid device removed
            dev.OnHidDeviceRemoved += new HidDeviceRemovedEventHandler(dev_OnHidDeviceRemoved);
            // The removal handler is detached from the previous wrapper's device before that
            // wrapper is replaced. Removing it with a new delegate instance works because
            // delegates with the same target and method compare equal.
            if (wmdHID != null)
                wmdHID.Device.OnHidDeviceRemoved -= new HidDeviceRemovedEventHandler(dev_OnHidDeviceRemoved);
            wmdHID = new WMDHID(dev);

            //Start a new thread to receive the gauge's data
            btnScan.IsEnabled = false;
            // stop is cleared before the thread starts so the new loop runs. The scan button stays
            // disabled until the loop ends and re-enables it.
            stop = false;
            receiveDataThread = new Thread(new ThreadStart(ReceiveData));
            receiveDataThread.Name = "ReceiveData";
            // A background thread does not keep the process alive once the application exits.
            receiveDataThread.IsBackground = true;
            receiveDataThread.Start();
        }

        /// <summary>
        /// HID设备移除的接收事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dev_OnHidDeviceRemoved(object sender, EventArgs e)
        {
            // Raised by the HID library. This handler only shows a message; it does not stop the
            // polling thread.
            MessageBox.Show("WMD has been removed !");
        }

        private void btnScan_Click(object sender, RoutedEventArgs e)
        {
            ScanHIDDevices();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Signals the polling loop to exit after its current pass and detaches the removal
            // handler. Closing does not wait for the thread to finish.
            stop = true;
            if (wmdHID != null)
                wmdHID.Device.OnHidDeviceRemoved -= new HidDeviceRemovedEventHandler(dev_OnHidDeviceRemoved);
        }
    }
}
