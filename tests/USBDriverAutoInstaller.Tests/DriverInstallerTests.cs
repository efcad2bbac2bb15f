/*
 * Runs the driver installer's scan against a simulated USB bus. The constructor writes four device
 * lines into a fresh temp directory and points SELBERA_USB_DEVICES at them and SELBERA_USB_DRIVERS
 * at a driver-state file, which each test writes before calling in. ShowUninstallDriverDevices
 * makes the modal scan call while a WinForms timer, ticking inside that call's message loop,
 * copies the rows of the visible UninstallDriverDevicesForm and closes it so the call can return.
 * Dispose clears both process-wide variables and deletes the directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Selbera.Drivers.DriverInstaller;
using Selbera.Drivers.WinUSB;
using Xunit;

namespace USBDriverAutoInstaller.Tests
{
    /// <summary>
    /// The calls 006 makes into Selbera.Drivers (FormEntry.ScanInstrument, iDPG3Instrument), over the USB
    /// instruments configured for the simulator (SELBERA_USB_DEVICES) and the driver state the pnputil
    /// stand-in records (SELBERA_USB_DRIVERS). The window runs under Xvfb; a timer in its modal loop reads and
    /// closes it.
    /// </summary>
    public class DriverInstallerTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance, so each test gets its own device and driver files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "usbdrv" + Guid.NewGuid().ToString("N"));
        readonly string drivers;

        public DriverInstallerTests()
        {
            Directory.CreateDirectory(root);
            string devices = Path.Combine(root, "usb-devices.txt");
            drivers = Path.Combine(root, "usb-drivers.txt");
            // Each line holds two hex ids, a bus id, an endpoint and a display name. The usb-4
            // line has no driver, yet the first test shows no row for it, so not every listed id
            // pair is scanned.
            File.WriteAllText(devices,
                "2e19 02f8 usb-1 127.0.0.1:5025 Telveria HPC\n" +
                "2e19 0343 usb-2 127.0.0.1:5026 Telveria PCB\n" +
                "0483 5740 usb-3 /dev/ttyUSB7 STM32 Virtual ComPort (/dev/ttyUSB7)\n" +
                "1234 0001 usb-4 127.0.0.1:5027 Other maker's device\n");
            Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", devices);
            Environment.SetEnvironmentVariable("SELBERA_USB_DRIVERS", drivers);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", null);
            Environment.SetEnvironmentVariable("SELBERA_USB_DRIVERS", null);
            // The recursive delete removes both files along with the directory.
            Directory.Delete(root, true);
        }

        /// <summary>Runs the scan-path call; returns the rows of each window it showed.</summary>
        static List<string[]> ShowUninstallDriverDevices(CultureInfo culture, out int windows, out string title)
        {
            // These locals are captured by the tick handler and read only after the scan call has
            // returned.
            List<string[]> rows = new List<string[]>();
            int shown = 0;
            string text = null;
            // The tick only fires while a message loop pumps, which is inside the modal window's
            // loop during the scan call.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        UninstallDriverDevicesForm window = form as UninstallDriverDevicesForm;
                        // Other forms are skipped, and so is a window that is not yet visible, so
                        // rows are never read before it is shown.
                        if (window == null || !window.Visible)
                            continue;
                        // A window is read once and closed, and the break leaves at most one
                        // window handled per tick.
                        shown++;
                        text = window.Text;
                        // Columns are name, the two ids, then bus id, as the assertions expect.
                        foreach (ListViewItem item in window.DeviceList.Items)
                            rows.Add(new[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text });
                        // Closing ends the modal loop so the scan call returns.
                        window.Close();
                        break;
                    }
                };
                timer.Start();
                // When nothing is missing a driver no window appears, the call returns, and shown
                // stays 0.
                USBDriverInstaller.DetectAndShowUninstallDriverDevices(TelveriaSoftwareName.ADTLand, culture);
            }
            windows = shown;
            title = text;
            return rows;
        }

        [Fact]
        public void Scan_lists_attached_instruments_without_driver_and_nothing_when_all_have_one()
        {
            // Only the 0343 instrument has a driver, which leaves usb-1 and usb-3 to be listed.
            File.WriteAllText(drivers, "2e19 0343 installed\n");
            int windows;
            string title;

            List<string[]> rows = ShowUninstallDriverDevices(new CultureInfo("en-US"), out windows, out title);

            Assert.Equal(1, windows);
            Assert.Equal("Devices without a driver", title);
            // The ids come back uppercased: "2e19" in the file is shown as "2E19".
            Assert.Equal(new[] { "Telveria HPC", "2E19", "02F8", "usb-1" }, rows[0]);
            Assert.Equal(new[] { "STM32 Virtual ComPort (/dev/ttyUSB7)", "0483", "5740", "usb-3" }, rows[1]);
            Assert.Equal(2, rows.Count);

            // "installed nostart" still counts as having a driver, so with all three ids listed no
            // window opens, whatever the culture.
            File.WriteAllText(drivers, "2e19 02f8 installed\n2e19 0343 installed\n0483 5740 installed nostart\n");

            rows = ShowUninstallDriverDevices(new CultureInfo("zh-CN"), out windows, out title);

            Assert.Equal(0, windows);
            Assert.Empty(rows);
        }

        [Fact]
        public void STM32_port_is_found_only_while_its_driver_runs()
        {
            File.WriteAllText(drivers, "0483 5740 installed nostart\n");
            List<DeviceInfo> detected = USBDriverInstaller.GetDetectedDeviceDrivers(TelveriaSoftwareName.PGC2, true);

            // The detection reports the driver as installed but not started.
            Assert.Equal("STM32 Virtual COM Port", detected[0].DeviceName);
            Assert.Equal(USBDeviceStatus.NotStarted, detected[0].Status);
            // An empty string while the driver is not running.
            Assert.Equal("", USBQuery.GetComByVidPid(detected[0].Vid, detected[0].Pid));

            File.WriteAllText(drivers, "0483 5740 installed\n");

            // The same detected entry now maps to the port, so the lookup follows the current
            // driver file and not the state seen at detection.
            Assert.Equal("/dev/ttyUSB7", USBQuery.GetComByVidPid(detected[0].Vid, detected[0].Pid));
        }
    }
}
