/*
 * Runs the receiver-update jobs against the wmd simulator. Serial tests open a pseudo-terminal
 * receiver, switch it to update mode and check the firmware copy and the drive ejection. HID tests
 * list a TCP simulator in the SELBERA_HID_DEVICES file, pick it out with the scan's filter, then
 * drive WMDHID's version check, channel setting, join and gauge reads. Each simulator lives in a
 * using block, so it has ended before Dispose removes the temp directory. FindReceiver must run
 * before a HidDevice is built, because enumeration reads the variable it sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Selbera.HID;
using Xunit;

namespace UpdateWMDToHID.Tests
{
    /// <summary>
    /// The jobs of 004 that do not need its WPF windows, through its own classes (WMDSerial, WMDHID, FileManager) on
    /// the wireless receiver simulator (stubs/devices, family wmd): the serial receiver on a pseudo-terminal, the HID
    /// receiver through Selbera.HID's stand-in. The steps the windows take (MainWindow.ScanSerialPort, ScanUSB,
    /// ScanHID; TestHID.ReceiveData) are taken here in the same order. One collection: SELBERA_HID_DEVICES is
    /// process-wide.
    /// </summary>
    [Collection("wmd")]
    public class UpdateWMDToHIDTests : IDisposable
    {
        /// <summary>
        /// A per-instance directory holding the HID device list, the simulated bootloader drive and
        /// the ejector's log.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "wmd" + Guid.NewGuid().ToString("N"));

        public UpdateWMDToHIDTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            // Clearing the variable changes nothing in serial tests, which never set it.
            Environment.SetEnvironmentVariable("SELBERA_HID_DEVICES", null);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The firmware file and the ejector executable are looked up under the test binaries'
        /// directory.
        /// </summary>
        static string BaseDirectory { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        /// <summary>Lists the simulator as the one HID receiver on the bus, and finds it as ScanHID does.</summary>
        HidDeviceAttributes FindReceiver(Simulator simulator)
        {
            string devices = Path.Combine(root, "hid-devices.txt");
            // One line, so enumeration sees the simulator as the only device.
            File.WriteAllText(devices, simulator.Endpoint + "\n");
            Environment.SetEnvironmentVariable("SELBERA_HID_DEVICES", devices);
            // Single throws if no device or more than one passes. The manufacturer match ignores
            // case and surrounding spaces.
            return HidDevice.Enumerate().Where(x => x.Vid == 8137 && x.Pid == 0x9003
                && x.Manufacturer.Trim().Equals("Telveria", StringComparison.InvariantCultureIgnoreCase)).Single();
        }

        [Fact]
        public void Serial_scan_finds_the_master_and_switches_it_to_update_mode()
        {
            using (var simulator = Simulator.Pty("mode=serial"))
            {
                // The pseudo-terminal link must show up among the port names before WMDSerial is
                // pointed at it.
                Assert.Contains(simulator.Endpoint, SerialPort.GetPortNames());
                WMDSerial wmdSerialPort = WMDSerial.GetInstance();

                wmdSerialPort.SetPortName(simulator.Endpoint);
                Assert.True(wmdSerialPort.Online);
                Assert.True(wmdSerialPort.FindCOM());
                Assert.True(wmdSerialPort.UpdateMaster());
                // The port is released before the simulator ends.
                wmdSerialPort.Dispose();
            }
        }

        [Fact]
        public void Firmware_is_copied_to_the_bootloader_drive_which_is_then_ejected()
        {
            string drive = Path.Combine(root, "CRP DISABLD");
            // The drive= option gives the simulator the directory that acts as the receiver's
            // firmware drive.
            using (var simulator = Simulator.Pty("mode=serial", "drive=" + drive))
            {
                WMDSerial wmdSerialPort = WMDSerial.GetInstance();
                wmdSerialPort.SetPortName(simulator.Endpoint);
                Assert.True(wmdSerialPort.UpdateMaster());
                wmdSerialPort.Dispose();
            }
            string source = string.Format("{0}\\HIDFirmware\\firmware.bin", BaseDirectory);
            string target = string.Format("{0}\\firmware.bin", drive);
            // The file on the drive differs from the shipped firmware until the copy. Copying with
            // overwrite false needs the delete first if a file is there.
            Assert.False(FileManager.CompareFileByCRC(source, target));
            File.Delete(target);
            File.Copy(source, target, false);
            Assert.True(FileManager.CompareFileByCRC(source, target));

            var startInfo = new ProcessStartInfo(Path.Combine(BaseDirectory, "USBEjector", "x64", "RemoveDrive.exe"), string.Format("{0} -b", drive));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            // STUB_LOG puts the ejector's log in the temp directory, so Dispose removes it.
            startInfo.EnvironmentVariables["STUB_LOG"] = Path.Combine(root, "stubs.log");
            string output;
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                output = process.StandardOutput.ReadToEnd();
            }
            // ShowBalloonWindow shows the 4th line of the ejector's report.
            Assert.Equal("success", output.Replace("\r\n", "|").Split('|')[3]);
            // Ejecting removes the .mounted marker from the drive directory.
            Assert.False(File.Exists(Path.Combine(drive, ".mounted")));
        }

        [Theory]
        [InlineData("V1.2", true)]
        [InlineData("V1.5", false)]
        public void HID_scan_sends_an_older_receiver_back_to_disk_mode_and_leaves_a_current_one(string version, bool older)
        {
            using (var simulator = Simulator.Tcp("version=" + version))
            {
                var dev = new HidDevice(FindReceiver(simulator));
                var removed = new ManualResetEvent(false);
                // Subscribed before WMDHID is built, so a removal during construction or
                // SetWMDToDisk is still caught.
                dev.OnHidDeviceRemoved += (sender, e) => removed.Set();

                WMDHID wmdhid = new WMDHID(dev);
                // The constructor's version check marks V1.2 as needing an update and V1.5 as not.
                Assert.Equal(older, wmdhid.IsNeedUpdate);
                if (wmdhid.IsNeedUpdate)
                {
                    Assert.True(wmdhid.SetWMDToDisk());
                    wmdhid.Dispose();
                }

                // An older receiver detaches once switched to disk mode; a current one stays
                // attached.
                Assert.Equal(!older, wmdhid.Device.IsAttached);
                // In the older case this waits up to 3 s for the removal; in the current case it
                // waits 1 s to confirm none came.
                Assert.Equal(older, removed.WaitOne(older ? 3000 : 1000));
                wmdhid.Dispose();
            }
        }

        [Fact]
        public void Test_window_sets_the_channel_and_reads_a_gauge()
        {
            using (var simulator = Simulator.Tcp("channel=0", "gauge_channel=11"))
            {
                WMDHID wmdHID = new WMDHID(new HidDevice(FindReceiver(simulator)));

                // The simulator starts on channel 0 with its gauge on 11, so the receiver must
                // move to reach it.
                Assert.Equal(0, wmdHID.ReadChannel());
                Assert.True(wmdHID.SetChannel(int.Parse("11")));
                Assert.Equal(11, wmdHID.ReadChannel());
                // The && means SetShortAddress runs only once the network is joined.
                Assert.True(wmdHID.ReadNetJoined() && wmdHID.SetShortAddress());

                // Meter entries are colon-separated. This picks the single entry whose first field
                // is "device" and fifth is "01", with at least seven fields. Field 1 is the
                // address and field 2 the MAC, whose first two characters are dropped when it
                // contains "0x".
                string[] propertys = wmdHID.GetMeters().Select(m => m.Split(':')).Single(p => p.Length >= 7 && p[0].ToLower() == "device" && p[4] == "01");
                UC_HID gauge = new UC_HID { Address = propertys[1], MAC = propertys[2].Contains("0x") ? propertys[2].Remove(0, 2) : propertys[2] };
                string val;
                Assert.True(wmdHID.ReadPressure(gauge, out val));
                // Pressure comes back with its unit; temperature comes back as a bare number.
                Assert.Equal("101.325 kPa", val);
                Assert.True(wmdHID.ReadTemperature(gauge, out val));
                Assert.Equal("23.5", val);
                int valL;
                Assert.True(wmdHID.ReadWirelessSignalStrength(gauge, out valL));
                Assert.Equal(78, valL);
                wmdHID.Dispose();
            }
        }

        [Fact]
        public void Test_window_reports_a_channel_conflict_instead_of_joining()
        {
            using (var simulator = Simulator.Tcp("channel=11", "conflict=11"))
            {
                WMDHID wmdHID = new WMDHID(new HidDevice(FindReceiver(simulator)));

                Assert.Equal(11, wmdHID.ReadChannel());
                // With the receiver on the conflicting channel, joining fails and SetShortAddress
                // is never called.
                Assert.False(wmdHID.ReadNetJoined() && wmdHID.SetShortAddress());
                Assert.True(wmdHID.IsChannelConflict());
                wmdHID.Dispose();
            }
        }
    }
}
