using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Selbera.HID
{
    public delegate void HidDeviceRemovedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A HID device: lists the devices on the bus, opens one, writes output reports and reads the input reports
    /// that have arrived. The devices come from the HidSharp device list and, in addition, from the receivers
    /// configured for the instrument simulator (SimulatedHidDevices, a stand-in).
    /// </summary>
    public class HidDevice
    {
        private const int RemovalPollMilliseconds = 500;
        private static readonly object watchLocker = new object();
        private static readonly List<HidDevice> watchedDevices = new List<HidDevice>();
        private static Thread watchThread;

        private IHidChannel _Channel;
        private bool _WasAttached = true;

        public HidDevice(HidDeviceAttributes attribute)
        {
            Attribute = attribute;
            lock (watchLocker)
            {
                watchedDevices.Add(this);
                if (watchThread == null)
                {
                    watchThread = new Thread(WatchRemoval);
                    watchThread.Name = "HidDeviceRemoval";
                    watchThread.IsBackground = true;
                    watchThread.Start();
                }
            }
        }

        /// <summary>
        /// Raised once, from a background thread, when the device leaves the bus (open or not). The device stays
        /// open: the reports that arrived before are still read, and Close is the owner's.
        /// </summary>
        public event HidDeviceRemovedEventHandler OnHidDeviceRemoved;

        public HidDeviceAttributes Attribute { get; private set; }

        public bool IsOpen
        {
            get { return _Channel != null && _Channel.IsOpen; }
        }

        /// <summary>
        /// True while the device is listed on the bus.
        /// </summary>
        public bool IsAttached
        {
            get { return IsListed(Enumerate()); }
        }

        public static List<HidDeviceAttributes> Enumerate()
        {
            List<HidDeviceAttributes> list = new List<HidDeviceAttributes>();
            try
            {
                foreach (HidSharp.HidDevice device in HidSharp.DeviceList.Local.GetHidDevices())
                {
                    list.Add(new HidDeviceAttributes
                    {
                        Vid = device.VendorID,
                        Pid = device.ProductID,
                        Manufacturer = ReadString(device.GetManufacturer),
                        SerialNumber = ReadString(device.GetSerialNumber),
                        DevicePath = device.DevicePath
                    });
                }
            }
            catch (Exception)
            {
                // No HID support on this system: only the simulated receivers are listed.
            }
            list.AddRange(SimulatedHidDevices.Enumerate());
            return list;
        }

        /// <summary>
        /// Opens the device; throws when it is no longer on the bus or cannot be opened.
        /// </summary>
        public void Open()
        {
            if (IsOpen) return;
            if (SimulatedHidDevices.IsSimulated(Attribute.DevicePath))
            {
                _Channel = SimulatedHidDevices.Open(Attribute.DevicePath);
                return;
            }
            HidSharp.HidDevice device = HidSharp.DeviceList.Local.GetHidDevices().FirstOrDefault(d => d.DevicePath == Attribute.DevicePath);
            if (device == null)
                throw new System.IO.IOException(string.Format("HID device {0} not found", Attribute.DevicePath));
            _Channel = new HidSharpChannel(device);
        }

        public void Close()
        {
            if (_Channel == null) return;
            _Channel.Dispose();
            _Channel = null;
        }

        /// <summary>
        /// Discards the input reports that have arrived and not been read.
        /// </summary>
        public void ClearInputReports()
        {
            if (!IsOpen) return;
            while (_Channel.ReadReport() != null)
            {
            }
        }

        /// <summary>
        /// Sends the bytes as output reports (as many as they fill).
        /// </summary>
        public void Write(byte[] data)
        {
            if (!IsOpen) return;
            _Channel.Write(data);
        }

        /// <summary>
        /// Returns the input reports that have arrived since the last read, without waiting; empty when none.
        /// </summary>
        public List<HidReport> ReadInputReports()
        {
            List<HidReport> reports = new List<HidReport>();
            if (!IsOpen) return reports;
            byte[] data;
            while ((data = _Channel.ReadReport()) != null)
            {
                reports.Add(new HidReport(data));
            }
            return reports;
        }

        private bool IsListed(List<HidDeviceAttributes> devices)
        {
            return devices.Any(d => d.DevicePath == Attribute.DevicePath);
        }

        private static string ReadString(Func<string> read)
        {
            try
            {
                return read() ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static void WatchRemoval()
        {
            while (true)
            {
                Thread.Sleep(RemovalPollMilliseconds);
                HidDevice[] devices;
                lock (watchLocker)
                {
                    devices = watchedDevices.ToArray();
                }
                if (devices.Length == 0) continue;
                List<HidDeviceAttributes> listed = Enumerate();
                foreach (HidDevice device in devices)
                {
                    if (device.IsListed(listed))
                    {
                        device._WasAttached = true;
                        continue;
                    }
                    if (!device._WasAttached) continue;
                    lock (watchLocker)
                    {
                        watchedDevices.Remove(device);
                    }
                    HidDeviceRemovedEventHandler handler = device.OnHidDeviceRemoved;
                    if (handler != null)
                    {
                        try
                        {
                            handler(device, EventArgs.Empty);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// How an open device is reached: HidSharp's stream, or the simulator's connection.
    /// </summary>
    internal interface IHidChannel : IDisposable
    {
        bool IsOpen { get; }

        void Write(byte[] data);

        /// <summary>The data of one input report that has arrived, or null when none has.</summary>
        byte[] ReadReport();
    }

    internal class HidSharpChannel : IHidChannel
    {
        private HidSharp.HidStream stream;
        private readonly int inputLength;
        private readonly int outputLength;

        public HidSharpChannel(HidSharp.HidDevice device)
        {
            inputLength = device.GetMaxInputReportLength();
            outputLength = device.GetMaxOutputReportLength();
            stream = device.Open();
            stream.ReadTimeout = 1;
        }

        public bool IsOpen
        {
            get { return stream != null; }
        }

        public void Write(byte[] data)
        {
            // Byte 0 of every report is the report id (0: the device has one report); the rest is zero padded.
            if (outputLength < 2)
                throw new System.IO.IOException("The HID device takes no output reports");
            int size = outputLength - 1;
            for (int offset = 0; offset < data.Length; offset += size)
            {
                byte[] report = new byte[outputLength];
                Array.Copy(data, offset, report, 1, Math.Min(size, data.Length - offset));
                stream.Write(report);
            }
        }

        public byte[] ReadReport()
        {
            byte[] report = new byte[inputLength];
            int count;
            try
            {
                count = stream.Read(report, 0, report.Length);
            }
            catch (TimeoutException)
            {
                return null;
            }
            if (count <= 1) return null;
            byte[] data = new byte[count - 1];
            Array.Copy(report, 1, data, 0, data.Length);
            return data;
        }

        public void Dispose()
        {
            if (stream == null) return;
            stream.Dispose();
            stream = null;
        }
    }
}
