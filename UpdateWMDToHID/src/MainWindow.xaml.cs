/*
 * Runs three background polling loops that start when the window loads and report to the UI
 * through Dispatcher.Invoke, because the bound ObservableCollections may only be changed on the UI
 * thread. The serial loop checks each port with a shared serial helper and updates the ones that
 * answer. The USB loop finds removable drives with a fixed volume label, copies the bundled
 * firmware when its CRC differs, ejects the drive with an external tool and shows a balloon tip.
 * The HID loop enumerates matching HID devices, updates new ones and counts their serial numbers.
 * Only the HID loop checks stopAllThread, which the test button uses to pause it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Selbera.HID;

namespace UpdateWMDToHID
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Global Variable

        /// <summary>
        /// Read only by ScanHID; btnTest_Click sets it to end the running HID thread and clears it
        /// before starting a new one.
        /// </summary>
        private bool stopAllThread = false;
        /// <summary>
        /// One helper serves all ports: the serial loop points it at each port in turn with
        /// SetPortName and disposes it after each one.
        /// </summary>
        private WMDSerial wmdSerialPort = WMDSerial.GetInstance();
        private System.Threading.Thread ScanSerialPortThread = null;
        /// <summary>
        /// Bound to lvCOM in the constructor and changed only through Dispatcher.Invoke, because
        /// the scanning threads are not the UI thread.
        /// </summary>
        private ObservableCollection<Devices> COMList = new ObservableCollection<Devices>();
        private System.Threading.Thread ScanUSBThread = null;
        private ObservableCollection<Devices> USBList = new ObservableCollection<Devices>();
        private System.Threading.Thread ScanHIDThread = null;
        private ObservableCollection<HidDevice> HIDList = new ObservableCollection<HidDevice>();
        /// <summary>
        /// Keyed by serial number, with the serial as the value, so Count is the number of distinct
        /// devices counted so far; this window only adds entries.
        /// </summary>
        private Dictionary<string, string> UpdatedHIDList = new Dictionary<string, string>();

        #endregion

        #region Construction

        /// <summary>
        /// The threads are created here but started in Window_Loaded, so the scanners only begin
        /// once the list views are bound.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            //Language
            string path = string.Format("{0}\\Profile.ini", AppDomain.CurrentDomain.BaseDirectory);
            // If the stored culture has no matching dictionary, InitialzeLanguage falls back to
            // en-US.
            string culture = FileManager.GetValue("Resources", "Language", path);
            InitialzeLanguage(culture);

            //Version
            string ini = string.Format("{0}\\HIDFirmware\\Version.ini", AppDomain.CurrentDomain.BaseDirectory);
            string version = FileManager.GetValue("Version", "LatestVersion", ini);
            // A LatestVersion of 1.2 is shown as "(1.2)".
            lblHIDVersion.Content = string.Format("({0})", version);

            lvCOM.ItemsSource = COMList;
            lvUSB.ItemsSource = USBList;
            lvHID.ItemsSource = HIDList;

            //COM thread
            ScanSerialPortThread = new System.Threading.Thread(this.ScanSerialPort);
            ScanSerialPortThread.Name = "ScanSerialPort";
            // Background threads let Shutdown end the process without joining these loops, two of
            // which never return on their own.
            ScanSerialPortThread.IsBackground = true;
            //USB thread
            ScanUSBThread = new System.Threading.Thread(this.ScanUSB);
            ScanUSBThread.Name = "ScanUSB";
            ScanUSBThread.IsBackground = true;
            //HID thread
            ScanHIDThread = new System.Threading.Thread(this.ScanHID);
            ScanHIDThread.Name = "ScanHID";
            ScanHIDThread.IsBackground = true;
        }

        /// <summary>
        /// When merged dictionaries define the same key, the one added last wins, so moving the
        /// chosen dictionary to the end activates its strings; culture "zh-CHT" looks for the
        /// Source path Resources\Resource.zh-CHT.xaml.
        /// </summary>
        protected void InitialzeLanguage(string culture)
        {
            // Takes a copy of the merged dictionaries before the Remove and Add below reorder
            // them.
            var resources = new List<ResourceDictionary>();
            foreach (ResourceDictionary currentRes in Application.Current.Resources.MergedDictionaries)
            {
                resources.Add(currentRes);
            }

            string requestedCulture = string.Format(@"Resources\Resource.{0}.xaml", culture);
            ResourceDictionary resourceDictionary = resources.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));
            if (resourceDictionary == null)
            {
                requestedCulture = @"Resources\Resource.en-US.xaml";
                resourceDictionary = resources.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));
            }
            // If neither the requested nor the en-US dictionary is merged, the order stays as it
            // is.
            if (resourceDictionary != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            }
        }

        #endregion

        #region Scna HID

        /// <summary>
        /// Every 200 ms, enumerates HID devices and keeps those matching the vendor id, product id
        /// and manufacturer name. Each serial number not already in HIDList is listed, hooked for
        /// removal, updated through WMDHID if needed and counted. Exceptions show a message box and
        /// the loop goes on.
        /// </summary>
        private void ScanHID()
        {
            while (!stopAllThread)
            {
                System.Threading.Thread.Sleep(200);
                try
                {
                    List<HidDeviceAttributes> devices = HidDevice.Enumerate();
                    var query = from x in devices
                                where x.Vid == 8137 && x.Pid == 0x9003 && x.Manufacturer.Trim().Equals("Telveria", StringComparison.InvariantCultureIgnoreCase)
                                select x;

                    // No matching device in this pass, so wait for the next one.
                    if (query.Count() == 0)
                        continue;

                    foreach (var attribute in query)
                    {
                        // HIDList decides what is new: a device is skipped until
                        // dev_OnHidDeviceRemoved takes it out, so plugging it in again handles it
                        // again.
                        if (HIDList.Where(hid => hid.Attribute.SerialNumber == attribute.SerialNumber).Count() != 0) continue;

                        //connected
                        var dev = new HidDevice(attribute);
                        dev.OnHidDeviceRemoved += new HidDeviceRemovedEventHandler(dev_OnHidDeviceRemoved);
                        // Invoke blocks until the UI thread has added the device, so it is listed
                        // before the update starts.
                        this.Dispatcher.Invoke(new System.Threading.ThreadStart(() =>
                        {
                            HIDList.Add(dev);
                        }
                        ));
                        //Update
                        WMDHID wmdhid = new WMDHID(dev);
                        if (wmdhid.IsNeedUpdate)
                        {
                            wmdhid.SetWMDToDisk();
                            wmdhid.Dispose();
                        }

                        //Update HID Device
                        System.Threading.Thread.Sleep(300);
                        // Dictionary.Add throws on a key that is already present, so the
                        // ContainsKey check lets a serial number be counted only once.
                        if (wmdhid.Device.IsAttached && !UpdatedHIDList.ContainsKey(wmdhid.Device.Attribute.SerialNumber))
                        {
                            UpdatedHIDList.Add(wmdhid.Device.Attribute.SerialNumber, wmdhid.Device.Attribute.SerialNumber);
                        }
                        this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => { lblHIDCount.Content = UpdatedHIDList.Count; }));
                    }
                }
                catch (Exception ex) { MessageBox.Show(String.Format("Scan HID Thread:\r\n{0}\r\n{1}", ex.Message, ex.StackTrace)); }
            }
        }

        #endregion

        #region Scan USB

        /// <summary>
        /// Clears USBList at the start of each pass, then handles every ready removable drive with
        /// the expected volume label. For each, it lists the drive, refreshes firmware.bin if the
        /// CRC differs, waits a second, ejects the drive and shows the tool's output. Errors on one
        /// drive are ignored so the other drives are still handled; any other error shows a message
        /// box.
        /// </summary>
        private void ScanUSB()
        {
            while (true)
            {
                try
                {
                    //clear
                    if (USBList.Count > 0)
                        this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => { USBList.Clear(); }));

                    //scan
                    DriveInfo[] drives = DriveInfo.GetDrives();
                    // Rows are numbered from 1 in drive order and restart at 1 on every pass.
                    var iRow = 0;
                    foreach (DriveInfo drive in drives)
                    {
                        // IsReady is tested first because VolumeLabel throws on a drive that is
                        // not ready, and && stops at the first false.
                        if (drive.IsReady
                            && drive.DriveType == DriveType.Removable
                            && drive.VolumeLabel == "CRP DISABLD")
                        {
                            try
                            {
                                iRow++;
                                var device = new Devices { ID = iRow, Name = drive.Name };
                                this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => { USBList.Add(device); lblUSBUpdate.Visibility = System.Windows.Visibility.Visible; }));

                                //Update firmware
                                string source = string.Format("{0}\\HIDFirmware\\firmware.bin", AppDomain.CurrentDomain.BaseDirectory);
                                string target = string.Format("{0}\\firmware.bin", drive.Name);
                                // The copy only happens when the contents differ; the target is
                                // deleted first because File.Copy with overwrite false throws if
                                // the file exists.
                                if (!FileManager.CompareFileByCRC(source, target))
                                {
                                    File.Delete(target);
                                    File.Copy(source, target, false);
                                }
                                System.Threading.Thread.Sleep(1000);

                                //USB Eject
                                var result = USBEject(drive.Name);
                                this.ShowBalloonWindow(result);
                                this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => { USBList.Add(device); lblUSBUpdate.Visibility = System.Windows.Visibility.Hidden; }));
                            }
                            catch { }
                        }
                    }
                }
                catch (Exception ex) { MessageBox.Show(String.Format("Scan USB Thread:\r\n{0}\r\n{1}", ex.Message, ex.StackTrace)); }
            }
        }

        /// <summary>
        /// Runs RemoveDrive.exe from the bundled USBEjector folder, picking the x64 or x86 build
        /// from the OS bitness, with arguments like "E:\ -b". It waits for the tool to exit and
        /// returns its standard output.
        /// </summary>
        private string USBEject(string driveName)
        {
            string RemoveDrive = string.Format("\"{0}\\USBEjector\\{1}\\RemoveDrive.exe\""
                , AppDomain.CurrentDomain.BaseDirectory
                , Environment.Is64BitOperatingSystem ? "x64" : "x86");
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = true;
            // Redirecting standard output requires UseShellExecute to be false.
            startInfo.UseShellExecute = false;
            startInfo.FileName = RemoveDrive;
            startInfo.Arguments = string.Format("{0} -b", driveName);
            startInfo.RedirectStandardOutput = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            Process processTemp = new Process();
            processTemp.StartInfo = startInfo;
            processTemp.Start();
            processTemp.WaitForExit();
            var result = processTemp.StandardOutput.ReadToEnd();
            processTemp.Close();
            return result;
        }

        private void ShowBalloonWindow(string message)
        {
            // Any '|' already in the output also acts as a line break here.
            string[] arr = message.Replace("\r\n", "|").Split('|');
            string str = arr.Length > 4 ? arr[3] : message;
            string remark = Application.Current.FindResource("Message_USB_Eject").ToString();
            var result = string.Format("{0}\r\n{1}", str, remark);
            // Called from the USB thread, so the balloon is raised on the UI thread.
            this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => { this.MyNotifyIcon.ShowBalloonTip("USB Eject", result, this.MyNotifyIcon.Icon); }));
        }

        #endregion

        #region Serial Port

        /// <summary>
        /// Scan serial port
        /// </summary>
        private void ScanSerialPort()
        {
            // Unlike ScanHID, this loop ignores stopAllThread and only ends with the process.
            while (true)
            {
                System.Threading.Thread.Sleep(200);
                try
                {
                    //clear
                    this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => COMList.Clear()));

                    //scan
                    string[] ports = SerialPort.GetPortNames();
                    var iRow = 0;
                    foreach (string port in ports)
                    {
                        try
                        {
                            // A port is listed and UpdateMaster is called only if the helper
                            // reports Online and FindCOM succeeds.
                            wmdSerialPort.SetPortName(port);
                            if (wmdSerialPort.Online)
                            {
                                if (wmdSerialPort.FindCOM())
                                {
                                    iRow++;
                                    var device = new Devices { ID = iRow, Name = port };
                                    this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => COMList.Add(device)));
                                    wmdSerialPort.UpdateMaster();
                                }
                            }
                            wmdSerialPort.Dispose();
                        }
                        catch (IOException) { }
                    }
                }
                catch (Exception ex) { MessageBox.Show(String.Format("Scan Serial Port Thread:\r\n{0}\r\n{1}", ex.Message, ex.StackTrace)); }
            }
        }

        #endregion

        #region Button Event

        /// <summary>
        /// Starts the three scanners once the window has loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ScanSerialPortThread.Start();
            ScanUSBThread.Start();
            ScanHIDThread.Start();
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            InstallDriver frm = new InstallDriver();
            frm.ShowDialog();
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        #endregion

        #region Method

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            this.MyNotifyIcon.Dispose();
            base.OnClosing(e);
        }

        #endregion

        /// <summary>
        /// The event may be raised off the UI thread, so the removal is marshalled; First finds the
        /// HIDList entry with the sender's serial number, which lets ScanHID pick the device up
        /// again.
        /// </summary>
        void dev_OnHidDeviceRemoved(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(new System.Threading.ThreadStart(() => { HIDList.Remove(HIDList.Where(d => d.Attribute.SerialNumber == ((HidDevice)sender).Attribute.SerialNumber).First()); }));
        }

        #region language

        /// <summary>
        /// Moves the first merged dictionary to the end, which makes it the active one, then saves
        /// the culture for the next start. With [en-US, zh-CHT], the click gives [zh-CHT, en-US];
        /// index 0 is then zh-CHT, so "en-US" is saved, which is the culture now active.
        /// </summary>
        private void btnLanguage_Click(object sender, RoutedEventArgs e)
        {
            ResourceDictionary currentResource = Application.Current.Resources.MergedDictionaries[0];
            if (currentResource != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(currentResource);
                Application.Current.Resources.MergedDictionaries.Add(currentResource);
            }

            ResourceDictionary resource = Application.Current.Resources.MergedDictionaries[0];
            string culture = resource.Source.OriginalString.Contains("en-US") ? "zh-CHT" : "en-US";

            string path = string.Format("{0}\\Profile.ini", AppDomain.CurrentDomain.BaseDirectory);
            FileManager.SetValue("Resources", "Language", culture, path);
        }

        #endregion

        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            stopAllThread = true;
            // The UI thread waits here while the HID thread may be blocked in Dispatcher.Invoke;
            // without pumping the dispatcher, neither could go on.
            while (ScanHIDThread.IsAlive)
            {
                // Let queued Dispatcher calls from the HID thread run so it can finish its pass.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
                System.Threading.Thread.Sleep(100);
            }
            TestHID frm = new TestHID();
            frm.ShowDialog();
            stopAllThread = false;
            // A thread that has finished cannot be started again, so a new one is built with the
            // same settings as in the constructor.
            ScanHIDThread = new System.Threading.Thread(this.ScanHID);
            ScanHIDThread.Name = "ScanHID";
            ScanHIDThread.IsBackground = true;
            ScanHIDThread.Start();
        }
    }
}
