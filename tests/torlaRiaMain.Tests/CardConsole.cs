using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPC2;
using Selbera.Tests;
using torlaRia.Main;
using torlaRia.Main.Base;
using torlaRia.Main.Instrument;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// A console as a click on the scan's card opens it: the simulator, the wrapper the scan builds on it (APC2 as the
    /// USB instrument 0x02F9, DPC2 as 0x00E2 and DDT as 0x011A of $SELBERA_USB_DEVICES, HPC and LANTAFEN on the
    /// network; with bluetooth, DPC2 through the BLED112 dongle), updated and named, and its window, shown; the profile
    /// (culture en-US) in a folder of its own. Dialogs the console opens are answered by WindowHelpers.Answer, from a
    /// timer that runs in their modal loop.
    /// </summary>
    internal sealed class CardConsole<TWindow> : IDisposable where TWindow : Form
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "card-console-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string _configBefore = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _usbBefore = Environment.GetEnvironmentVariable("SELBERA_USB_DEVICES");
        private readonly string _bleBefore = Environment.GetEnvironmentVariable("SELBERA_BLE_DEVICES");
        public readonly InstrumentSimulator Simulator;
        public readonly iInstrument Instrument;
        public readonly TWindow Window;

        public CardConsole(string family, params string[] options)
            : this(family, false, options)
        {
        }

        public CardConsole(string family, bool bluetooth, params string[] options)
        {
            Directory.CreateDirectory(_dir);
            // Mono's save dialog opens on the Desktop and stops on a message box where the Desktop folder is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            torlaRia.Main.Instrument.iProfile.SetValue("Langs", "Culture", "en-US", GlobalParameters.ProfileFilePath);
            Simulator = new InstrumentSimulator(family, options);
            NetworkCommunicationSeting network = new NetworkCommunicationSeting() { IP = "127.0.0.1", Port = Simulator.Port.ToString(), Enabled = true };
            if (bluetooth)
            {
                // As iInstrumentBox.addInstrument builds the instrument of a row of the Bluetooth settings with Use BLED:
                // the client of the program's BLE library on the dongle that $SELBERA_USB_DEVICES lists, the peripheral
                // of $SELBERA_BLE_DEVICES.
                System.IO.File.WriteAllText(File("usb.txt"), "2458 0001 usb-2 - BLED112 (COM7)\n");
                System.IO.File.WriteAllText(File("ble.txt"), "00:1A:2B:3C:4D:5E BLE 127.0.0.1:" + Simulator.Port + "\n");
                Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", File("usb.txt"));
                Environment.SetEnvironmentVariable("SELBERA_BLE_DEVICES", File("ble.txt"));
                torlaRia.Main.Instrument.iProfile.SetValue("Bluetooth", "IsUseBLED", "True", GlobalParameters.ProfileFilePath);
                ICommClient client = (ICommClient)Activator.CreateInstance(new iInstrumentBox().GetBLEType());
                client.SetCommSettings(new BLEDCommSettings(torlaRia.helper.BLEScanHelper.GetBLEDComm(), 0x001A2B3C4D5E, "0000fff0-0000-1000-8000-00805f9b34fb", "0000fff1-0000-1000-8000-00805f9b34fb", 0));
                iDPC2 dpc2 = new iDPC2(client);
                dpc2.DeviceInstance.Policy.ReceiveIdleTimeOut = 1500;
                Assert.True(((IBuildinXmasCommObject)dpc2).Open());
                Instrument = dpc2;
            }
            else if (family == "apc2")
            {
                System.IO.File.WriteAllText(File("usb.txt"), string.Format("2e19 02f9 1-7 127.0.0.1:{0} APC2\n", Simulator.Port));
                Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", File("usb.txt"));
                Instrument = new iAPCA(0x2E19, 0x2F9, new APC2Device(0x2E19, 0x2F9, "1-7"));
            }
            else if (family == "dpc2" || family == "ddt")
            {
                // As iInstrumentBox.ScanUSBInstrumentV2 builds the instrument of a card.
                ushort pid = (ushort)(family == "ddt" ? 0x11A : 0xE2);
                System.IO.File.WriteAllText(File("usb.txt"), string.Format("2e19 {0:x4} 1-9 127.0.0.1:{1} {2}\n", pid, Simulator.Port, family));
                Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", File("usb.txt"));
                Instrument = family == "ddt" ? new iDPC2(0x2E19, pid, new DDTDevice(0x2E19, pid, "1-9")) : new iDPC2(0x2E19, pid, new DPC2Device(0x2E19, pid, "1-9"));
            }
            else if (family == "hpc")
                Instrument = new iHPC(network);
            else
                Instrument = new iLANTAFEN(network);
            Assert.True(Instrument.Update());
            Instrument.CustomName = Instrument.SerialNumber;
            Window = (TWindow)Activator.CreateInstance(Instrument.InstrumentType, Instrument);
            Window.Show();
        }

        public string File(string name)
        {
            return Path.Combine(_dir, name);
        }

        public T Find<T>(string name) where T : Control
        {
            return WindowHelpers.Find<T>(Window, name);
        }

        public object Field(string name)
        {
            return WindowHelpers.Field<object>(Window, name);
        }

        public object Call(string method, params object[] args)
        {
            return WindowHelpers.Call(Window, method, args);
        }

        /// <summary>A ribbon tab clicked: its page shows.</summary>
        public void Tab(string tab)
        {
            ((ToolStripItem)Field(tab)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>A button's click handler, as a click runs it.</summary>
        public void Click(string handler)
        {
            Call(handler, Window, EventArgs.Empty);
        }

        public void Dispose()
        {
            Window.Close();
            Window.Dispose();
            Simulator.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configBefore);
            Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", _usbBefore);
            Environment.SetEnvironmentVariable("SELBERA_BLE_DEVICES", _bleBefore);
            Directory.Delete(_dir, true);
        }
    }
}
