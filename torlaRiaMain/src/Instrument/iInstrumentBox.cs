/*
 * Discovers measuring instruments over serial ports, USB, configured network addresses, a wireless
 * master (HID or serial) and Bluetooth LE, and shows each one as a fixed-height row control in
 * this scrolling panel. aScanInstruments first closes whatever the previous scan found. It can
 * also collect Bluetooth devices from a selection dialog. It then starts one background thread per
 * transport and blocks on a shared CountdownEvent until every thread has signalled. The serial,
 * USB, network and Bluetooth scanners probe each device, call Update, apply a display name from
 * the profile, and append to the shared items list only instruments that report a version, serial
 * number and model; the wireless master is added without Update. LoadInstruments then builds the
 * rows, available instruments first.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Panel anchored to all four parent edges; rows are stacked by explicit Top offsets rather
    /// than by a layout engine, and auto-scrolling lets the user reach rows beyond the visible
    /// height.
    /// </summary>
    public class iInstrumentBox : System.Windows.Forms.Panel
    {
        /// <summary>
        /// 仪器项点击事件
        /// </summary>
        public delegate void OnInstrumentClickEventHandler(iInstrumentItem sender, System.EventArgs e);
        /// <summary>
        /// 仪器项点击事件
        /// </summary>
        public event OnInstrumentClickEventHandler OnInstrumentClick = null;

        /// <summary>
        /// 仪器集合
        /// </summary>
        private List<iInstrument> items = new List<iInstrument>();

        /// <summary>
        /// Status label supplied by aScanInstruments: it is made visible during a scan, receives
        /// Bluetooth progress text from Connect, is hidden in Connect's finally block, and is
        /// handed to every row control.
        /// </summary>
        private System.Windows.Forms.Label label = null;

        /// <summary>
        /// Created with one slot per scan thread in aScanInstruments; each scanner signals it once
        /// when it finishes, and the CurrentCount check before every Signal avoids the exception
        /// CountdownEvent throws when signalled below zero.
        /// </summary>
        private System.Threading.CountdownEvent count;

        /// <summary>
        /// Pixel height of every row; the row in zero-based slot n is placed at Top = n * 150, so
        /// the third row starts at 300.
        /// </summary>
        private int itemHeight = 150;

        /// <summary>
        /// 获取仪器列表
        /// </summary>
        public System.Collections.Generic.List<iInstrument> Items
        {
            get
            {
                // Returns the live list itself, so callers see the same instances that aClose
                // later closes and clears.
                return items;
            }
        }

        /// <summary>
        /// Baud rate for the first probe of each serial port and for the instances
        /// GetInstrumentType builds; GetInstrument switches to 4800 only on the fallback probe.
        /// </summary>
        private int baudRate = 9600;
        /// <summary>
        /// 获取速率
        /// </summary>
        public int BaudRate
        {
            get
            {
                return baudRate;
            }
            set
            {
                baudRate = value;
            }
        }
        /// <summary>
        /// Stop bits for the first probe of each port; GetInstrumentType applies this value only to
        /// iAPC, iAPC2, iDPC, iDPCA and iDPCEX and uses two stop bits for every other serial type.
        /// </summary>
        private StopBits stopBits = StopBits.Two;

        public StopBits StopBit
        {
            get { return stopBits; }
            set { stopBits = value; }
        }
        /// <summary>
        /// When false, ScanPort probes no serial port but still signals the countdown, so the scan
        /// as a whole still completes.
        /// </summary>
        private bool enabledSerialPort = true;

        public bool EnabledSerialPort
        {
            get { return enabledSerialPort; }
            set { enabledSerialPort = value; }
        }

        /// <summary>
        /// Bluetooth devices chosen in the selection dialog; it is cleared and refilled at the
        /// start of each scan where ScanSwitch is True, and in that case Connect uses it instead of
        /// the saved Bluetooth settings.
        /// </summary>
        private List<torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting> autoDeviceList = new List<torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public iInstrumentBox()
        {
            this.BackColor = System.Drawing.Color.White;
            this.AutoScroll = true;
            this.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;

        }

        /// <summary>
        /// 开始扫描端口类型的仪器
        /// </summary>
        public void aScanInstruments(System.Windows.Forms.Label label)
        {
            // The label must be stored before the scanner threads start, because Connect writes
            // progress to it and LoadInstruments passes it to every row.
            this.label = label;
            // Closing first releases the ports and USB handles held by earlier results, so the
            // probes below can open them again, and empties both the list and the panel.
            aClose();

            //常用的扫描三个方式，最后一个是BLE(蓝牙)无线方式3
            bool isBLEEnabled = (iProfile.GetValue("Bluetooth", "ScanSwitch", GlobalParameters.ProfileFilePath).Equals("True") ? true : (torlaRia.Main.Base.BluetoothHelper.Read() != null ? (torlaRia.Main.Base.BluetoothHelper.Read().Count > 0) : false))?
                true:false;
            // The slot count must equal the number of threads started below: four, plus Connect
            // when Bluetooth is on. With too few slots Wait would return before every scanner had
            // finished; with too many it would keep waiting for signals that never come.
            count = new CountdownEvent(isBLEEnabled ? 5 : 4);

            this.label.Visible = true;
            // The dialog is modal and finishes before any scan thread starts, so Connect always
            // sees a complete autoDeviceList.
            if (iProfile.GetValue("Bluetooth", "ScanSwitch", GlobalParameters.ProfileFilePath).Equals("True"))
            {
                this.autoDeviceList.Clear();
                torlaRia.Main.Forms.ScanBLE SB = new torlaRia.Main.Forms.ScanBLE();
                SB.ShowDialog();
                if (SB.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Rows missing a MAC or a name are skipped; for every other row, the
                    // identifiers are looked up in the dialog's per-MAC table and copied into a
                    // new setting.
                    for (int i = 0; i < SB.dgvBLEDevice.Rows.Count; i++)
                    {
                        torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting c = new torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting();
                        string mac = SB.dgvBLEDevice.Rows[i].Cells[0].Value?.ToString();
                        string name = SB.dgvBLEDevice.Rows[i].Cells[1].Value?.ToString();
                        if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(name))
                        {
                            continue;
                        }
                        c.MAC = mac;
                        c.Name = name;
                        // The Enabled cell is cast directly to bool, so that cell must hold a
                        // boolean value for the cast to succeed.
                        c.Enabled = (bool)SB.dgvBLEDevice.Rows[i].Cells[2].Value;
                        c.ServiceUuid = SB.deviceUuids[mac].ServiceUuid;
                        c.CharacteristicUuid = SB.deviceUuids[mac].CharacteristicUuid;
                        c.WriteCharacteristicUuid = SB.deviceUuids[mac].WriteCharacteristicUuid;
                        c.Address = SB.deviceUuids[mac].Address;
                        c.deviceType = SB.deviceUuids[mac].Name;
                        c.AdvVersion = SB.deviceUuids[mac].AdvVersion;
                        autoDeviceList.Add(c);
                    }
                }
            }
            // The scanners run concurrently and all append to items, so the order of instruments
            // in the list depends on which scanner finishes each device first.
            ThreadStart(ScanPort);
            ThreadStart(ScanUSB);
            ThreadStart(ScanNetwork);
            ThreadStart(ScanZigBee);
            if (isBLEEnabled)
                ThreadStart(Connect);
            // Blocks the calling thread until every scanner has signalled; running LoadInstruments
            // earlier would miss instruments that are still being probed.
            count.Wait();
          
            LoadInstruments();
        }

        /// <summary>
        /// Groups a Bluetooth device's name, service and characteristic identifiers, numeric
        /// address and advertisement version; aScanInstruments copies the same set of fields into
        /// each Bluetooth setting.
        /// </summary>
        public struct BLEUuid
        {
            public string Name;
            public string ServiceUuid;
            public string CharacteristicUuid;
            public string WriteCharacteristicUuid;
            public UInt64 Address;
            public int AdvVersion;
        }
        /// <summary>
        /// 关闭所有仪器的通讯端口
        /// </summary>
        public void aClose()
        {
            // Each instrument is closed inside its own try block, so a failure on one is logged
            // and the rest are still closed. iHPC instances are also disposed, and every
            // instrument then releases its USB device.
            try
            {
                for (int i = 0; i < items.Count; i++)
                {
                    try
                    {
                        if (items[i] is iHPC)
                        {
                            iHPC hpc = items[i] as iHPC;
                            hpc.Close();
                            hpc.Dispose();
                        }
                        else
                        {
                            items[i].Close();
                        }
                        items[i].UsbDeviceClose();//关闭USB占用
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Exception(ex);
                    }
                }
                // The list and the row controls are cleared even when some closes failed, so the
                // next scan starts from an empty panel.
                items.Clear();
                this.Controls.Clear();
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
            }
        }

        /// <summary>
        /// Builds one iInstrumentItem per instrument in two passes: available instruments first,
        /// then unavailable ones, but only when EnumAvailableInstrumentOnly is false. aCount runs
        /// across both passes, so with two available and one unavailable instrument the rows sit at
        /// 0, 150 and 300. Keeping unavailable rows last lets the property setter remove them later
        /// without leaving gaps between the rows that stay.
        /// </summary>
        private void LoadInstruments()
        {
            this.AutoScroll = false;
            int aCount = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].IsAvailable)
                {
                    iInstrumentItem item = new iInstrumentItem(label);
                
                    item.Top = itemHeight * aCount++;
                    item.Left = 0;
                    item.Width = this.Width;
                    item.Height = itemHeight;
                    item.Anchor = System.Windows.Forms.AnchorStyles.Top |
                            System.Windows.Forms.AnchorStyles.Left |
                            System.Windows.Forms.AnchorStyles.Right;

                    item.Instrument = items[i];

                    this.Controls.Add(item);
                }
            }

            if (!EnumAvailableInstrumentOnly)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (!items[i].IsAvailable)
                    {
                        iInstrumentItem item = new iInstrumentItem(label);

                        item.Top = itemHeight * aCount++;
                        item.Left = 0;
                        item.Width = this.Width;
                        item.Height = itemHeight;
                        item.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                System.Windows.Forms.AnchorStyles.Left |
                                System.Windows.Forms.AnchorStyles.Right;
                        item.Instrument = items[i];

                        this.Controls.Add(item);
                    }
                }
            }
            this.AutoScroll = true;
        }

        /// <summary>
        /// Runs the given scanner on a background thread, so a scanner still running does not keep
        /// the process alive on exit; the new thread's formatting culture is copied from the
        /// caller's UI culture.
        /// </summary>
        private void ThreadStart(ThreadStart method)
        {
            Thread thread = new Thread(method);
            thread.IsBackground = true;
            thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            thread.Start();
        }

        /// <summary>
        /// 扫描隶属于端口通讯方式的的仪器
        /// </summary>
        public void ScanPort()
        {
            // Probes ports one at a time on this thread, in numeric COM order, after removing
            // blacklisted names. The countdown is signalled at the end whether or not any port was
            // scanned.
            LogWrapper.Info("Start scanning ports......");
            
            // Distinct makes sure each port name is probed only once even if it appears twice in
            // the system's list.
            List<string> ports = SerialPort.GetPortNames().ToList().Distinct().ToList();
            if (enabledSerialPort && null != ports && 0 != ports.Count)
            {
                LogWrapper.Info("Scan Series Port :" + string.Join(",", ports));
                List<string> tmpList = new List<string>();
                tmpList.AddRange(ports);
                List<torlaRia.Main.Base.PortBlacklistSeting> list = torlaRia.Main.Base.PortHelper.Read();
                // Removes every port named by an enabled blacklist entry; the sort that follows
                // makes COM3 be probed before COM10.
                FilterPortInstrument(list, ref tmpList);
                tmpList.Sort(new Comparison<string>(ISortByPortName));
                for (int i = 0; i < tmpList.Count; i++)
                {
                    SacnInstrument(tmpList[i]);
                }
            }
            if (count.CurrentCount > 0)
            {
                count.Signal();
            }
        }

        /// <summary>
        /// Disabled blacklist entries are ignored, and a null or empty blacklist leaves the port
        /// list unchanged. Names are compared with ordinary string equality, so the match is exact
        /// and case-sensitive.
        /// </summary>
        private void FilterPortInstrument(List<torlaRia.Main.Base.PortBlacklistSeting> list, ref List<string> ports)
        {
            if (list != null && list.Count > 0)
            {
                List<torlaRia.Main.Base.PortBlacklistSeting> enabledList = list.FindAll(t => t.Enabled);
                if (enabledList != null && enabledList.Count > 0)
                {
                    foreach (var item in enabledList)
                    {
                        ports.Remove(item.Name);
                    }
                }
            }
        }

        /// <summary>
        /// 获取实验室实例
        /// </summary>
        /// <param name="portName"></param>
        private void SacnInstrument(string portName)
        {
            // Probes one port in two steps: first GetInstrument with the configured baud rate and
            // stop bits, then, if nothing answered, a second probe at 4800 baud with two stop
            // bits. The type found decides which class GetInstrumentType builds. That instance is
            // opened and refreshed with Update, and it is added only when Update succeeds and the
            // version, serial number and model are all non-empty. The finally block closes any
            // instance that was built, so instruments sit in the list closed.
            LogWrapper.Info("Scan for ports that are being opened :" + portName);
            bool isAccordCDP = false;
            Type mType = GetInstrument(portName);//通过波特率9600搜寻各个实验室
            iInstrument mInstrument = null;
            try
            {
                if (mType == null)//可能为9600， 或者是CDIP的4800，如果在9600中未搜到实验室，则尝试在4800中搜到实验室
                {
                    mType = GetInstrument(portName, true);
                    if (mType != null)
                        isAccordCDP = true;
                    else
                        return;
                }
                // The fallback flag reaches GetInstrumentType, where it changes only the baud rate
                // of iDPSEX. A type with no matching branch yields null; the Open call below then
                // throws and the catch logs it.
                mInstrument = GetInstrumentType(portName, mType, isAccordCDP);
                if (mInstrument is IBuildinXmasCommObject)
                {
                    int i;
                    // Instruments implementing IBuildinXmasCommObject get up to three Open
                    // attempts, 200 ms apart. i ends at 3 only when all three attempts failed, and
                    // the port is then dropped without adding an instrument.
                    for (i = 0; i < 3; i++)
                    {
                        if ((mInstrument as IBuildinXmasCommObject).Open())
                        {
                            break;
                        }
                        Thread.Sleep(200);
                    }
                    if (i == 3)
                    {
                        return;
                    }
                }
                else
                {
                    mInstrument.Open();
                }
                bool Temp = mInstrument.Update();
                // The profile's GaugeName section maps a serial number to a display name; when
                // there is no entry, the serial number itself is shown.
                string customName = iProfile.GetValue("GaugeName", mInstrument.SerialNumber, GlobalParameters.ProfileFilePath);
                mInstrument.CustomName = string.IsNullOrEmpty(customName) ? mInstrument.SerialNumber : customName;
                if (Temp &&
                    !string.IsNullOrEmpty(mInstrument.Version.Text) &&
                    !string.IsNullOrEmpty(mInstrument.SerialNumber) &&
                    !string.IsNullOrEmpty(mInstrument.Model))
                {
                    items.Add(mInstrument);
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
            }
            finally
            {
                try
                {
                    if (mInstrument != null)
                    {
                        if (mInstrument is IBuildinXmasCommObject)
                        {
                            (mInstrument as IBuildinXmasCommObject).Close();
                        }
                        else
                        {
                            mInstrument.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    LogWrapper.Exception(e);
                }
            }
        }

        /// <summary>
        /// 获取实验室类型
        /// </summary>
        private Type GetInstrument(string portName, bool isAccordCDP = false)
        {
            // Opens a temporary iInstrument on the port, retrying up to three times with 200 ms
            // pauses, and then asks PingInstrument for the device type. count reaches 3 only when
            // every open attempt failed, and null is returned in that case. A failed ping also
            // yields null. The finally block closes the port on each return path before the using
            // block disposes the probe.
            Type type = null;
            using (iInstrument instrument = new iInstrument(portName, isAccordCDP ? 4800 : BaudRate, Parity.None, 8, isAccordCDP ? StopBits.Two : StopBit))
            {
                try
                {
                    bool isOpen = false;
                    int count = 0;
                    do
                    {
                        isOpen = instrument.Open() && instrument.IsOpen;
                        if (isOpen)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(200);
                        count++;
                    } while (count < 3);
                    if (count == 3)
                    {
                        return null;
                    }
                    if (isOpen)
                    {
                        if (!instrument.PingInstrument(3, out type, isAccordCDP))
                            type = null;
                    }
                    return type;
                }
                finally
                {
                    instrument.Close();
                }
            }
        }

        /// <summary>
        /// 获取实例化实验室实例
        /// </summary>
        /// <param name="mType"></param>
        /// <returns></returns>
        private iInstrument GetInstrumentType(string portName, Type mType, bool isAccordCDP = false)
        {
            // Maps a probed type to a new instance on the same port. The first five types use the
            // configured stop bits and every later branch uses two. Only iDPSEX honours the
            // fallback flag, and then it runs at 4800 baud. A type with no branch returns null.
            iInstrument instrument = null;
            if (mType == typeof(iAPC))
            {
                instrument = new iAPC(portName, BaudRate, Parity.None, 8, StopBit);
            }
            else if (mType == typeof(iAPC2))
            {
                instrument = new iAPC2(portName, BaudRate, Parity.None, 8, StopBit);
            }
            else if (mType == typeof(iDPC))
            {
                instrument = new iDPC(portName, BaudRate, Parity.None, 8, StopBit);
            }
            else if (mType == typeof(iDPCA))
            {
                instrument = new iDPCA(portName, BaudRate, Parity.None, 8, StopBit);
            }
            else if (mType == typeof(iDPCEX))
            {
                instrument = new iDPCEX(portName, BaudRate, Parity.None, 8, StopBit);
            }
            else if (mType == typeof(iDPG))
            {
                instrument = new iDPG(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iDPG2))
            {
                instrument = new iDPG2(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iDPG3))
            {
                instrument = new iDPG3(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iDPG4))
            {
                instrument = new iDPG4(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iTelveria601))
            {
                instrument = new iTelveria601(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iTelveria680A))
            {
                instrument = new iTelveria680A(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iTelveria680P))
            {
                instrument = new iTelveria680P(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iPGC2))
            {
                instrument = new iPGC2(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iPGC))
            {
                instrument = new iPGC(portName, BaudRate, Parity.None, 8, StopBits.Two);
            }
            else if (mType == typeof(iDPSEX))
            {
                instrument = new iDPSEX(portName, isAccordCDP ? 4800 : BaudRate, Parity.None, 8, StopBits.Two);
            }
            return instrument;
        }

        /// <summary>
        /// Orders names numerically after removing "COM" from the upper-cased text. For COM3
        /// against COM10 it compares 3 with 10 and returns -1, where a plain string sort would put
        /// COM10 first. If either name does not parse as an integer, the pair is treated as equal,
        /// so their relative order is left undefined by the sort.
        /// </summary>
        private int ISortByPortName(string item1, string item2)
        {
            int port1 = 0;
            int port2 = 0;
            if (int.TryParse(item1.ToUpper().Replace("COM", string.Empty), out port1) && int.TryParse(item2.ToUpper().Replace("COM", string.Empty), out port2))
            {
                if (port1 > port2)
                {
                    return 1;
                }
                else if (port1 < port2)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// 扫描USB端口
        /// </summary>
        public void ScanUSB()
        {
            // Searches each vendor/product id pair in turn on this thread; an exception stops the
            // remaining searches and is logged. The countdown is signalled in finally, so
            // aScanInstruments is released even then.
            try
            {
                try
                {
                    ScanUSBInstrumentV2(0x2E19, 0x2F8, "HPC");
                    ScanUSBInstrumentV2(0x2E19, 0x36B, "ATC");
                    ScanUSBInstrumentV2(0x2E19, 0x518B, "UTC");
                    ScanUSBInstrumentV2(0x2E19, 0x36E, "RTC");
                    ScanUSBInstrumentV2(0x2E19, 0x2F9, "APCA");
                    ScanUSBInstrumentV2(0x2E19, 0x2A1, "PGC2");
                    ScanUSBInstrumentV2(0x2E19, 0x11E, "LANTAFEN");
                    ScanUSBInstrumentV2(0x2E19, 0xE2, "DPC2");
                    ScanUSBInstrumentV2(0x2E19, 0x11A, "DDT");
                    ScanUSBInstrumentV2(0x2E19, 0x343, "PCB");
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
            finally
            {
                if (count.CurrentCount > 0)
                {
                    count.Signal();
                }
            }
        }

        /// <summary>
        /// 从USB端口扫描仪器并加入集合中
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        public void ScanUSBInstrumentV2(int vid, int pid, string deviceType)
        {
            // Enumerates every attached device matching vid and pid and wraps each one in the
            // class chosen by deviceType; "DDT" devices are wrapped by iDPC2 around a DDTDevice.
            // Each wrapper is refreshed with Update and kept only when Update succeeds and the
            // version, serial number and model are non-empty. An unrecognised deviceType leaves t
            // null, and the device is skipped.
            List<Selbera.IO.USB.DeviceProperties> searched = new List<Selbera.IO.USB.DeviceProperties>();
            if (!Selbera.IO.USB.USBDevice.Find(vid, pid, ref searched))//没有在设备列表中找到
            {
                return;
            }
            else if (null != searched && searched.Count > 0)
            {
                foreach (Selbera.IO.USB.DeviceProperties device_properties in searched)
                {
                    iInstrument t = null;
                    if (deviceType.Equals("HPC"))
                    {
                        t = new iHPC(vid, pid, new Selbera.Comm.Devices.HPC((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("ATC"))
                    {
                        t = new iATC(vid, pid, new Selbera.Comm.Devices.ATCBase((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                        // An ATC unit that fails the version check is discarded, and a message
                        // naming the model from the profile's iATC section, or a built-in default,
                        // is shown; the box blocks this scan thread until it is dismissed.
                        if (!(t as iATC).IsVersionOver0016())
                        {
                            t = null;
                            string model = "Telveria875";
                            string configModel = iProfile.GetValue("iATC", "Model", GlobalParameters.ProfileFilePath);
                            if (!string.IsNullOrEmpty(configModel))
                            {
                                model = configModel;
                            }
                            System.Windows.Forms.MessageBox.Show(model + " " + torlaRia.Main.Resource.iResource.GetString("ATCNeedHighVersion"), torlaRia.Main.Resource.iResource.GetString("Message_Info"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }
                    }
                    else if (deviceType.Equals("RTC"))
                    {
                        t = new iRTC(vid, pid, new Selbera.Comm.Devices.RTC((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("PCB"))
                    {
                        t = new iPCB(vid, pid, new Selbera.Comm.Devices.PCB.PCB((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("UTC"))
                    {
                        t = new iUTC(vid, pid, new Selbera.Comm.Devices.UTC((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("APCA"))
                    {
                        t = new iAPCA(vid, pid, new Selbera.Comm.Devices.APC2Device((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("PGC2"))
                    {
                        t = new iPGC2(vid, pid, new Selbera.Comm.Devices.PGC2Device((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("LANTAFEN"))
                    {
                        t = new iLANTAFEN(vid, pid, new Selbera.Comm.Devices.LANTAFENBase((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("DPC2"))
                    {
                        t = new iDPC2(vid, pid, new Selbera.Comm.Devices.DPC2Device((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    else if (deviceType.Equals("DDT"))
                    {
                        t = new iDPC2(vid, pid, new Selbera.Comm.Devices.DDTDevice((ushort)device_properties.VID, (ushort)device_properties.PID, device_properties.DeviceLocation));
                    }
                    if (null != t)
                    {
                        bool Temp = t.Update();
                        string customName = iProfile.GetValue("GaugeName", t.SerialNumber, GlobalParameters.ProfileFilePath);
                        t.CustomName = string.IsNullOrEmpty(customName) ? t.SerialNumber : customName;
                        if (Temp)
                        {
                            if (!string.IsNullOrEmpty(t.Version.Text) && !string.IsNullOrEmpty(t.SerialNumber) && !string.IsNullOrEmpty(t.Model))
                            {
                                items.Add(t);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the network scan so that the countdown is signalled from finally, however
        /// ScanNetworkInstrument ends.
        /// </summary>
        public void ScanNetwork()
        {
            try
            {
                ScanNetworkInstrument();
            }
            finally
            {
                if (count.CurrentCount > 0)
                {
                    count.Signal();
                }
            }
        }

        /// <summary>
        ///  扫描网络端口通讯的仪器设备
        /// </summary>
        public void ScanNetworkInstrument()
        {
            // Scans only enabled entries from the saved network settings, in batches of at most
            // ten concurrent threads, and waits for each batch before starting the next. With 23
            // enabled entries the loop runs two batches of 10 and the final call handles the
            // remaining 3. With exactly 10 the loop is skipped and the final call runs one batch
            // of 10.
            List<torlaRia.Main.Base.NetworkCommunicationSeting> list = torlaRia.Main.Base.NetworkHelper.Read();
            if (list != null && list.Count > 0)
            {
                int maxCountOfOncethread = 10;//一次最大扫描线程数
                CountdownEvent cde = new CountdownEvent(maxCountOfOncethread);
                List<torlaRia.Main.Base.NetworkCommunicationSeting> enableList = list.FindAll(t => t.Enabled);
                if (enableList != null && enableList.Count > 0)
                {
                    while (enableList.Count > maxCountOfOncethread)
                    {
                        torlaRia.Main.Base.NetworkCommunicationSeting[] item = new torlaRia.Main.Base.NetworkCommunicationSeting[maxCountOfOncethread];
                        enableList.CopyTo(0, item, 0, maxCountOfOncethread);
                        enableList.RemoveRange(0, maxCountOfOncethread);
                        CheckAndAddManyNetworkInstrument(item);
                    }
                    CheckAndAddManyNetworkInstrument(enableList.ToArray());
                }
            }
        }

        private void CheckAndAddManyNetworkInstrument(torlaRia.Main.Base.NetworkCommunicationSeting[] deviceNetwork)
        {
            // Starts one background thread per entry and blocks until each has signalled cEvent.
            // CheckAndAddOneNetworkInstrument signals from its finally block, so an unreachable or
            // failing device still counts down and the batch cannot stall on it.
            CountdownEvent cEvent = new CountdownEvent(deviceNetwork.Length);
            foreach (var item in deviceNetwork)
            {
                Thread mThread = new Thread(() => CheckAndAddOneNetworkInstrument(item, cEvent));
                mThread.IsBackground = true;
                mThread.Start();
            }
            cEvent.Wait();
        }

        /// <summary>
        /// Skips the device unless it answers a ping, then probes it as each instrument kind in a
        /// fixed order: iPGC2, iHPC, iATC, iRTC, iPCB, iUTC, iLANTAFEN and iAPCA. The first
        /// successful IsNetwork check decides the type, and later probes are skipped because
        /// mInstrument is then non-null. The result passes the same Update and non-empty version,
        /// serial number and model checks as the other scanners before it is added.
        /// </summary>
        private void CheckAndAddOneNetworkInstrument(torlaRia.Main.Base.NetworkCommunicationSeting deviceNetwork, CountdownEvent count)
        {
            try
            {
                if (!PingIp(deviceNetwork.IP))
                {
                    return;
                }
                //尝试添加
                //52242增加网络仪器指定类型搜寻
                iInstrument mInstrument = null;
                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iPGC2 pgc2 = new iPGC2(deviceNetwork))
                    {
                        if (pgc2.IsNetwork("PGC"))
                        {
                            mInstrument = new iPGC2(deviceNetwork);
                        }
                    }
                }
                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iHPC hpc = new iHPC(deviceNetwork))
                    {
                        if (hpc.IsNetwork("HPC"))
                        {
                            mInstrument = hpc;
                        }
                    }
                }
                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iATC atc = new iATC(deviceNetwork))
                    {
                        if (atc.IsNetwork("ATC"))
                        {
                            mInstrument = new iATC(deviceNetwork);
                            // Applies the same version gate as the USB path: an older ATC is
                            // discarded and the user gets a blocking message.
                            if (!(mInstrument as iATC).IsVersionOver0016())
                            {
                                mInstrument = null;
                                string model = "Telveria875";
                                string configModel = iProfile.GetValue("iATC", "Model", GlobalParameters.ProfileFilePath);
                                if (!string.IsNullOrEmpty(configModel))
                                {
                                    model = configModel;
                                }
                                System.Windows.Forms.MessageBox.Show(model + " " + torlaRia.Main.Resource.iResource.GetString("ATCNeedHighVersion"), torlaRia.Main.Resource.iResource.GetString("Message_Info"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iRTC rtc = new iRTC(deviceNetwork))
                    {
                        if (rtc.IsNetwork("RTC"))
                        {
                            mInstrument = new iRTC(deviceNetwork);
                        }
                    }
                }
                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iPCB pcb = new iPCB(deviceNetwork))
                    {
                        if (pcb.IsNetwork("PCB"))
                        {
                            mInstrument = new iPCB(deviceNetwork);
                        }
                    }
                }
                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iUTC utc = new iUTC(deviceNetwork))
                    {
                        if (utc.IsNetwork("UTC"))
                        {
                            mInstrument = new iUTC(deviceNetwork);
                        }
                    }
                }
                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iLANTAFEN lantafen = new iLANTAFEN(deviceNetwork))
                    {
                        if (lantafen.IsNetwork("LANTAFEN"))
                        {
                            mInstrument = new iLANTAFEN(deviceNetwork);
                        }
                    }
                }

                if (mInstrument == null)
                {
                    using (torlaRia.Main.Instrument.iAPCA apca = new iAPCA(deviceNetwork))
                    {
                        if (apca.IsNetwork("APC2"))
                        {
                            mInstrument = new iAPCA(deviceNetwork);
                        }
                    }
                }

                if (null != mInstrument)
                {
                    bool Temp = mInstrument.Update();
                    string customName = iProfile.GetValue("GaugeName", mInstrument.SerialNumber, GlobalParameters.ProfileFilePath);
                    mInstrument.CustomName = string.IsNullOrEmpty(customName) ? mInstrument.SerialNumber : customName;
                    if (Temp &&
                        !string.IsNullOrEmpty(mInstrument.Version.Text) &&
                        !string.IsNullOrEmpty(mInstrument.SerialNumber) &&
                        !string.IsNullOrEmpty(mInstrument.Model))
                    {
                        items.Add(mInstrument);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
            finally
            {
                if (count.CurrentCount > 0)
                {
                    count.Signal();
                }
            }
        }

        /// <summary>
        /// Returns true only for a successful echo reply within 1500 ms; any other status, or any
        /// exception such as one for an unresolvable host name, gives false.
        /// </summary>
        private bool PingIp(string strIP)
        {
            bool result = false;
            try
            {
                System.Net.NetworkInformation.Ping objPinger = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingReply objPingReply = objPinger.Send(strIP, 1500);
                if (objPingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Looks for a wireless master first as a HID device and, if none is enabled, through the
        /// serial master driver, adding at most one iWMD instrument. Neither path calls Update. The
        /// model and serial number are read from the iWMD section of Profile.ini in the
        /// application's startup folder rather than from GlobalParameters.ProfileFilePath, and the
        /// instrument is marked available directly. The countdown is signalled in finally on each
        /// path.
        /// </summary>
        public void ScanZigBee()
        {
            try
            {
                try
                {
                    torlaRia.Main.Instrument.iInstrumentApp.WirelessMasterDriver driver = null;
                    //支持1844HID和串口
                    torlaRia.Main.Instrument.iInstrumentApp.ZigBeeDevice enableHIDDevice = torlaRia.Main.Instrument.iInstrumentApp.ZigBeeDevice.GetInstance();//电脑搜索zigbee hid实验室
                    enableHIDDevice.ScanHIDDevice();

                    if (enableHIDDevice.Enabled)
                    {
                        int vid = 0XFFFF;
                        int pid = 0X37;
                        iInstrument instrurment = new iWMD(vid, pid, enableHIDDevice);
                        if (null != instrurment)
                        {
                            //20200127 从配置文件中读取实例化对象
                            string CultureDescription = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                            instrurment.Model = instrurment.SerialNumber = iProfile.GetValue("iWMD", "Model", string.Format(@"{0}\Profile.ini", System.Windows.Forms.Application.StartupPath));
                            string customName = iProfile.GetValue("GaugeName", instrurment.SerialNumber, GlobalParameters.ProfileFilePath);
                            instrurment.CustomName = string.IsNullOrEmpty(customName) ? instrurment.SerialNumber : customName;
                            // NUL characters are stripped from the HID version string and the
                            // result is trimmed; when the device reports that it needs an update,
                            // " (update)" is appended, so "1.2" becomes "1.2 (update)".
                            instrurment.Version.Text = enableHIDDevice.GetWMDVersion().Replace("\0", "").Trim();
                            if (enableHIDDevice.IsNeedUpdate)
                            {
                                instrurment.Version.Text = string.Format("{0}{1}", instrurment.Version.Text, " (update)");
                            }
                            instrurment.IsAvailable = true;
                            items.Add(instrurment);
                        }
                        // Returning here means a HID master takes precedence and the serial driver
                        // is never queried.
                        return;
                    }

                    driver = torlaRia.Main.Instrument.iInstrumentApp.WirelessMasterDriver.GetWirelessMaster();

                    if (null == driver)
                    {
                        return;
                    }
                    if (null != driver || !string.IsNullOrEmpty(driver.Port))
                    {
                        // When the driver reports no port, the literal name "COM?" is used for the
                        // instrument.
                        string portName = string.IsNullOrEmpty(driver.Port) ? "COM?" : driver.Port;
                        //20191216 修改波特率，停止符等
                        int baudRate = 9600;
                        Parity parity = Parity.None;
                        int dataByte = 5;
                        StopBits stopBits = StopBits.One;
                        iInstrument mInstrument = new iWMD(portName, baudRate, parity, dataByte, stopBits);
                        if (null != mInstrument)
                        {
                            //20200127 从配置文件中读取实例化对象
                            string CultureDescription = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                            mInstrument.Model = mInstrument.SerialNumber = iProfile.GetValue("iWMD", "Model", string.Format(@"{0}\Profile.ini", System.Windows.Forms.Application.StartupPath));
                            string customName = iProfile.GetValue("GaugeName", mInstrument.SerialNumber, GlobalParameters.ProfileFilePath);
                            mInstrument.CustomName = string.IsNullOrEmpty(customName) ? mInstrument.SerialNumber : customName;
                            // The version column shows "RS-232(Uninstall)" when the driver is
                            // flagged unknown and "RS-232(install)" otherwise.
                            string install = (driver.IsUnknown) ? "Uninstall" : "install";
                            mInstrument.Version.Text = string.Format("RS-232({0})", install);
                            mInstrument.IsAvailable = true;
                            items.Add(mInstrument);
                        }
                        return;
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }

            }
            finally
            {
                if (count.CurrentCount > 0)
                {
                    count.Signal();
                }
            }
        }

        /// <summary>
        /// Creates Bluetooth LE instruments from the configured entries. Entries come from the
        /// dialog selection when ScanSwitch is True and from the saved settings otherwise, and only
        /// enabled entries are used. When IsUseBLED is True, a dongle port must be found, or
        /// nothing is created. Each entry becomes one addInstrument call, run one after another on
        /// this thread.
        /// </summary>
        public void Connect()
        {
            try
            {
                try
                {
                    List<Selbera.Comm.Core.Data.BLEStation> relist = torlaRia.helper.BLEScanHelper.Instance.GetBLEStations(1000);
                    torlaRia.helper.BLEScanHelper.Instance.Dispose();

                    //仪器过滤
                    List<torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting> list = new List<torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting>();
                    if (iProfile.GetValue("Bluetooth", "ScanSwitch", GlobalParameters.ProfileFilePath).Equals("True"))
                        list = autoDeviceList;
                    else
                        list = torlaRia.Main.Base.BluetoothHelper.Read();

                    bool isBLED = iProfile.GetValue("Bluetooth", "IsUseBLED", GlobalParameters.ProfileFilePath).Equals("True");
                    // GetBLEType loads the client assembly from disk; if the file is missing, the
                    // exception lands in the catch below and no Bluetooth instrument is created.
                    var typeObj = GetBLEType();
                    string bledCom = torlaRia.helper.BLEScanHelper.GetBLEDComm();

                    //20190821
                    if (null != list && (!isBLED || (isBLED && !bledCom.Equals(string.Empty))))
                    {
                        List<torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting> enabledLists = list.Where(t => t.Enabled).ToList();

                        if (enabledLists.Count > 0)
                        {
                            for (int i = 0; i < enabledLists.Count; i++)//遍历所有设置的蓝牙列表
                            {
                                //20191119新蓝牙逻辑，按照XML中的配置，不管是否在线都创建相对应的仪器类型
                                string CultureDescription = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                                // The label shows the localised CreateBLEConnect text, in the
                                // culture named by the profile, followed by (index/total), for
                                // example (1/3) for the first of three entries.
                                label.Text = string.Format("{0}({1}/{2})", torlaRia.Main.Resource.iResource.GetString("CreateBLEConnect", new System.Globalization.CultureInfo(CultureDescription)), i + 1, enabledLists.Count);

                                addInstrument(new Selbera.Comm.Core.Data.BLEStation { Mac = enabledLists[i].MAC, Address = enabledLists[i].Address, AdvVersion = enabledLists[i].AdvVersion }, isBLED, typeObj, bledCom, enabledLists[i].ServiceUuid, enabledLists[i].CharacteristicUuid, enabledLists[i].WriteCharacteristicUuid, enabledLists[i].deviceType);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
            finally
            {
                // Runs on every path: sets the status label back to "Start", hides it, then
                // signals the countdown.
                label.Text = "Start";
                label.Visible = false;
                if (count.CurrentCount > 0)
                {
                    count.Signal();
                }
            }
        }
        /// <summary>
        /// Creates one client from the loaded Bluetooth type and configures it for either the BLED
        /// dongle or the system Bluetooth stack. It wraps the client in the class named by
        /// deviceType, opens and refreshes it, and adds it unless another instrument with the same
        /// serial number is already listed. Any exception, including one caused by an unknown
        /// deviceType leaving mInstrument null or by a null client, is logged and the device is
        /// skipped.
        /// </summary>
        private void addInstrument(Selbera.Comm.Core.Data.BLEStation t, bool isBLED, Type typeObj, string bledCom,
            string serviceUuid, string characteristicUuid, string writeCharacteristicUuid, string deviceType)
        {
            try
            {
                Selbera.Comm.Core.ICommClient client = null;
                iInstrument mInstrument = null;
                // A zero address is derived from the MAC by dropping the colons and parsing the
                // rest as hexadecimal: "AA:BB:CC:DD:EE:FF" becomes 0xAABBCCDDEEFF.
                if (t.Address == 0 && t.Mac != null)
                    t.Address = ulong.Parse(t.Mac.Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                if (typeObj != null)
                    client = Activator.CreateInstance(typeObj) as Selbera.Comm.Core.ICommClient;

                // The write characteristic is optional; when it is empty, the settings overload
                // without it is used, for both the dongle and the system-stack settings.
                if (isBLED)
                {
                    if (string.IsNullOrEmpty(writeCharacteristicUuid))
                    {
                        client.SetCommSettings(new Selbera.Comm.Core.BLEDCommSettings(bledCom, t.Address, serviceUuid, characteristicUuid, t.AdvVersion));
                    }
                    else
                        client.SetCommSettings(new Selbera.Comm.Core.BLEDCommSettings(bledCom, t.Address, serviceUuid, characteristicUuid, writeCharacteristicUuid, t.AdvVersion));
                }
                else
                {
                    if (string.IsNullOrEmpty(writeCharacteristicUuid))
                    {
                        client.SetCommSettings(new Selbera.Comm.Core.BLECommSettings(t.Address, serviceUuid, characteristicUuid, t.AdvVersion));
                    }
                    else
                        client.SetCommSettings(new Selbera.Comm.Core.BLECommSettings(t.Address, serviceUuid, characteristicUuid, writeCharacteristicUuid, t.AdvVersion));
                }

                // Each supported type sets its own receive idle timeout on the device policy (500,
                // 1000 or 1500 ms), and "P27a" and "P27b" both map to iHPC. Any other string
                // leaves mInstrument null.
                switch (deviceType)
                {
                    case ("DPG2"):
                        {
                            iDPG2 iGauge = new iDPG2(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 500;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("PGC2"):
                        {
                            iPGC2 iGauge = new iPGC2(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 1500;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("DPCEX"):
                        {
                            iDPCEX iGauge = new iDPCEX(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 1500;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("DPC2"):
                        {
                            iDPC2 iGauge = new iDPC2(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 1500;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("P26e"):
                        {
                            iDPG3 iGauge = new iDPG3(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 1000;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("P26b"):
                        {
                            iTelveria601 iGauge = new iTelveria601(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 500;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("P26c"):
                        {
                            iTelveria680A iGauge = new iTelveria680A(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 500;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("P26d"):
                        {
                            iTelveria680P iGauge = new iTelveria680P(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 500;
                            mInstrument = iGauge;
                            break;
                        }
                    case ("P27a"):
                    case ("P27b"):
                        {
                            iHPC iGauge = new iHPC(client);
                            (iGauge.DeviceInstance).Policy.ReceiveIdleTimeOut = 500;
                            mInstrument = iGauge;
                            break;
                        }
                    default:
                        break;
                }
                // An IBuildinXmasCommObject that fails to open is skipped without a log entry;
                // other kinds are opened without checking the result.
                if (mInstrument is IBuildinXmasCommObject)
                {
                    if (!(mInstrument as IBuildinXmasCommObject).Open())
                    {
                        return;
                    }
                }
                else
                {
                    mInstrument.Open();
                }

                bool Temp = mInstrument.Update();
                string customName = iProfile.GetValue("GaugeName", mInstrument.SerialNumber, GlobalParameters.ProfileFilePath);
                mInstrument.CustomName = string.IsNullOrEmpty(customName) ? mInstrument.SerialNumber : customName;
                // Only this path rejects duplicates: an instrument whose serial number is already
                // in items, whichever scanner added it, is not added again.
                string sn = mInstrument.SerialNumber;
                if (Temp &&
                    !string.IsNullOrEmpty(mInstrument.Version.Text) &&
                    !string.IsNullOrEmpty(mInstrument.SerialNumber) &&
                    !string.IsNullOrEmpty(mInstrument.Model) &&
                    !items.Any(t1 => t1.SerialNumber == sn))
                {
                    items.Add(mInstrument);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// Chooses the client assembly that sits next to the executing assembly: the dongle client
        /// when IsUseBLED is True, the system Bluetooth client otherwise. The file is read into
        /// memory and loaded from bytes, so the load does not hold the file on disk open. GetType
        /// returns null when the class name is not found.
        /// </summary>
        public Type GetBLEType()
        {
            string DllPath = null;
            string ClassName = null;

            bool isBLED = iProfile.GetValue("Bluetooth", "IsUseBLED", GlobalParameters.ProfileFilePath).Equals("True");
            if (isBLED)
            {
                DllPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Selbera.IO.BLE11x.dll";
                ClassName = "Selbera.IO.BLE11x.BLE11xCommClient";
            }
            else
            {
                DllPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Selbera.IO.Win10BLE.dll";
                ClassName = "Selbera.IO.Win10BLE.WindowsBLECommClient";
            }
            byte[] byteArray = System.IO.File.ReadAllBytes(DllPath);
            System.Reflection.Assembly assObj = System.Reflection.Assembly.Load(byteArray);
            var typeObj = assObj.GetType(ClassName);
            return typeObj;
        }

        /// <summary>
        /// 获取/设置是否只枚举可用的仪器
        /// </summary>
        private bool _EnumAvailableInstrumentOnly = true;
        /// <summary>
        /// 获取/设置是否只枚举可用的仪器
        /// </summary>
        public bool EnumAvailableInstrumentOnly
        {
            get
            {
                return _EnumAvailableInstrumentOnly;
            }
            // Changes the rows immediately as well as the flag. Turning it off appends a row for
            // each unavailable instrument below the existing rows, positioned by the current
            // control count; with three rows shown, the first added row goes to Top 450. Turning
            // it on removes rows whose instrument is unavailable, walking backwards so that
            // removals do not shift the indexes still to be visited. Because LoadInstruments puts
            // those rows last, the rows that remain keep contiguous positions.
            set
            {
                if (!value)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (!items[i].IsAvailable)
                        {
                            iInstrumentItem item = new iInstrumentItem(label);

                            item.Top = itemHeight * this.Controls.Count;
                            item.Left = 0;
                            item.Width = this.Width;
                            item.Height = itemHeight;
                            item.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                    System.Windows.Forms.AnchorStyles.Left |
                                    System.Windows.Forms.AnchorStyles.Right;
                            item.Instrument = items[i];

                            this.Controls.Add(item);
                        }
                    }
                }
                else
                {
                    if (this.Controls.Count > 0)
                    {
                        int count = this.Controls.Count;
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (this.Controls[i] is iInstrumentItem)
                            {
                                iInstrumentItem it = (iInstrumentItem)this.Controls[i];
                                if (!it.Instrument.IsAvailable)
                                {
                                    this.Controls.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
                _EnumAvailableInstrumentOnly = value;
            }
        }

        /// <summary>
        /// Counts every listed instrument, available or not, whereas AvailableInstrumentCount walks
        /// the list on each read and counts only instruments flagged available.
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        public int AvailableInstrumentCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].IsAvailable)
                        count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Indexes the same list that Items returns; an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public iInstrument this[int index]
        {
            get
            {
                return items[index];
            }
        }
    }
}
