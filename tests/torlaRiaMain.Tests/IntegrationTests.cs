/*
 * Runs the program's start, scan, report settings, template import, error log export and update
 * check against InstrumentSimulator instruments and temp folders. Settings reach the program
 * through environment variables. The constructor collects them in _env, and Run sets them only
 * around the body it runs through ProgramFolder.Run, restoring the earlier values afterwards.
 * Bodies are static methods named by nameof, and they reach private handlers and fields of
 * FormEntry by reflection. Modal dialogs are answered by OnForm, which must be armed before the
 * call that shows the dialog, since that call blocks until the dialog closes.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Selbera.Tests;
using SystemEx.ICEZipLib;
using torlaRia.Main;
using torlaRia.Main.Instrument;
using Xunit;
using iProfile = torlaRia.Main.iProfile;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// 006's start and its main window's jobs. The jobs that read 006's files beside the program run in
    /// 006's folder (ProgramFolder), with this test's profile folder, documents and stand-in settings.
    /// </summary>
    public class IntegrationTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "integ-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Saved so that Dispose can restore it.
        /// </summary>
        private readonly string _configBefore = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// The variables applied around each Run; tests add entries before calling it.
        /// </summary>
        private readonly Dictionary<string, string> _env = new Dictionary<string, string>();

        public IntegrationTests()
        {
            // The user's profile folder (ApplicationData) and documents (HOME) in a folder of this test.
            _env["XDG_CONFIG_HOME"] = Path.Combine(_dir, "config");
            _env["HOME"] = _dir;
            // The report folder test reads the recorded shell call back from this file.
            _env["STUB_LOG"] = Path.Combine(_dir, "stubs.log");
            Directory.CreateDirectory(_env["XDG_CONFIG_HOME"]);
            // Also set for this process, so tests that do not use Run, such as the report settings
            // one, write their profile into the same folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _env["XDG_CONFIG_HOME"]);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configBefore);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Start_opens_the_main_window_and_a_second_start_shows_the_running_message()
        {
            Run(nameof(StartTwice));
        }

        private static void StartTwice()
        {
            // Main is non-public and static, found through its type's full name in the program's
            // assembly.
            MethodInfo main = typeof(FormEntry).Assembly.GetType("torlaRia.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // Main runs on an STA background thread, and Wait polls until the main window is
            // visible.
            StartThread(() => main.Invoke(null, null));
            FormEntry window = Wait(() => OpenForms().OfType<FormEntry>().FirstOrDefault(f => f.Visible));
            // The first run migrated the profile from the files beside the program, set the language and logged.
            Assert.Equal("9600", iProfile.GetValue("Instrument", "Baudrate", GlobalParameters.ProfileFilePath));
            Assert.Equal("Two", iProfile.GetValue("Instrument", "StopBits", GlobalParameters.ProfileFilePath));
            Assert.Equal("en-US", iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath));
            Assert.NotEmpty(Directory.GetFiles(GlobalParameters.SoftwareAppDataRoamingDirectoryPath + "\\Logs", "Info_*.log"));

            // The second start shows the "Info" message. The test then needs that thread to return
            // within 30 s, leaving a single main window.
            Thread second = StartThread(() => main.Invoke(null, null));
            Form message = Wait(() => OpenForms().FirstOrDefault(f => f.Text == "Info" && f.Visible));
            // Close runs through Invoke on the thread that owns the message form.
            message.Invoke(new Action(message.Close));
            Assert.True(second.Join(30000));
            Assert.Single(OpenForms().OfType<FormEntry>());
        }

        [Fact]
        public void Scan_finds_an_instrument_on_each_path_with_its_card()
        {
            // The pty path is fixed and is passed to the body in INTEG_PTY, so the body can leave
            // it off the blacklist.
            string pty = "/dev/ttyUSB119";
            try
            {
                using (InstrumentSimulator serial = InstrumentSimulator.OnPty(pty, "dpc"))
                using (InstrumentSimulator usb = new InstrumentSimulator("hpc"))
                using (InstrumentSimulator network = new InstrumentSimulator("pcb", "serial=PCB-INTEG-1"))
                using (InstrumentSimulator bluetooth = new InstrumentSimulator("dpg2"))
                using (InstrumentSimulator receiver = new InstrumentSimulator("wmd"))
                {
                    // USB (and the BLED112 dongle on COM7), Bluetooth and the wireless receiver as the stand-ins list them.
                    _env["SELBERA_USB_DEVICES"] = Write("usb.txt", "2e19 2f8 usb-1 127.0.0.1:" + usb.Port + " HPC\n2458 0001 usb-2 - BLED112 (COM7)\n");
                    // The driver list marks the first USB entry's ids as installed.
                    _env["SELBERA_USB_DRIVERS"] = Write("drivers.txt", "2e19 2f8 installed\n");
                    _env["SELBERA_BLE_DEVICES"] = Write("ble.txt", "00:1A:2B:3C:4D:5E DPG2-BLE 127.0.0.1:" + bluetooth.Port + "\n");
                    _env["SELBERA_HID_DEVICES"] = Write("hid.txt", "127.0.0.1:" + receiver.Port + "\n");
                    // These carry the pty path and the network simulator's port into the body's
                    // process settings.
                    _env["INTEG_PTY"] = pty;
                    _env["INTEG_NETWORK_PORT"] = network.Port.ToString();
                    Run(nameof(ScanEveryPath));
                }
            }
            finally
            {
                // The simulator's pty link stays when it is stopped.
                File.Delete(pty);
            }
        }

        private static void ScanEveryPath()
        {
            // The communication settings as FormSerialport saves them: every other serial port blacklisted, the
            // network instrument, the Bluetooth one through the BLED112 dongle; and a custom name.
            string profile = GlobalParameters.ProfileFilePath;
            string pty = Environment.GetEnvironmentVariable("INTEG_PTY");
            // Every serial port name but the pty is blacklisted, so of the serial ports only the
            // pty is left to probe.
            torlaRia.Main.Base.PortHelper.Write(SerialPort.GetPortNames().Where(p => p != pty).Select(p => new torlaRia.Main.Base.PortBlacklistSeting { ID = p, Name = p, Enabled = true }).ToList());
            torlaRia.Main.Base.NetworkHelper.Write(new List<torlaRia.Main.Base.NetworkCommunicationSeting> { new torlaRia.Main.Base.NetworkCommunicationSeting { IP = "127.0.0.1", Port = Environment.GetEnvironmentVariable("INTEG_NETWORK_PORT"), Enabled = true } });
            // The MAC and name match the line written to ble.txt by the test.
            torlaRia.Main.Base.BluetoothHelper.Write(new List<torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting> { new torlaRia.Main.Base.BluetoothHelper.BluetoothCommunicationSetting { MAC = "00:1A:2B:3C:4D:5E", Name = "DPG2-BLE", Enabled = true, ServiceUuid = "0000fff0-0000-1000-8000-00805f9b34fb", CharacteristicUuid = "0000fff1-0000-1000-8000-00805f9b34fb", deviceType = "DPG2" } });
            iProfile.SetValue("Bluetooth", "IsUseBLED", "True", profile);
            // The custom name is keyed by serial number. Only the PCB's card shows it; the other
            // cards show their serial number as custom name.
            iProfile.SetValue("GaugeName", "PCB-INTEG-1", "Bench PCB", profile);

            // As Program.Main has it: the Bluetooth scan writes its progress label from its own thread.
            Control.CheckForIllegalCrossThreadCalls = false;
            FormEntry window = new FormEntry();
            // ScanInstrument is invoked directly on a window that is never shown, and the cards
            // are then read from the private instrumentBox.
            typeof(FormEntry).GetMethod("ScanInstrument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
            iInstrumentBox box = (iInstrumentBox)typeof(FormEntry).GetField("instrumentBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            List<iInstrument> cards = box.Controls.OfType<iInstrumentItem>().Select(c => c.Instrument).ToList();
            // Each card is summed up as class, model, serial, version and custom name, then sorted
            // ordinally so the order of discovery does not matter.
            string[] found = cards.Select(i => string.Join(" ", i.GetType().Name, i.Model, i.SerialNumber, i.Version.Text, i.CustomName)).OrderBy(s => s, StringComparer.Ordinal).ToArray();
            Assert.Equal(new[]
            {
                "iDPC DPC-100 DPC2026110001 DPC V2.30 DPC2026110001",
                "iDPG2 DPG2 DPG22026110001 DPG V2.0.3.6 DPG22026110001",
                "iHPC Telveria760A HPC2026120001 V1.08 HPC2026120001",
                "iPCB PCB-660 PCB-INTEG-1 V1.02 Bench PCB",
                "iWMD Wireless Master Wireless Master RFD:900:WMD HID V1.5 Wireless Master",
            }, found);
        }

        [Fact]
        public void Scan_leaves_the_serial_ports_alone_when_the_serial_port_is_not_enabled()
        {
            string pty = "/dev/ttyUSB119";
            try
            {
                using (InstrumentSimulator serial = InstrumentSimulator.OnPty(pty, "dpc"))
                using (InstrumentSimulator network = new InstrumentSimulator("pcb"))
                {
                    _env["INTEG_PTY"] = pty;
                    _env["INTEG_NETWORK_PORT"] = network.Port.ToString();
                    Run(nameof(ScanWithSerialPortDisabled));
                }
            }
            finally
            {
                File.Delete(pty);
            }
        }

        private static void ScanWithSerialPortDisabled()
        {
            // Communication settings: every other serial port blacklisted, the network instrument, "Enabled serial port" unticked.
            string pty = Environment.GetEnvironmentVariable("INTEG_PTY");
            torlaRia.Main.Base.PortHelper.Write(SerialPort.GetPortNames().Where(p => p != pty).Select(p => new torlaRia.Main.Base.PortBlacklistSeting { ID = p, Name = p, Enabled = true }).ToList());
            torlaRia.Main.Base.NetworkHelper.Write(new List<torlaRia.Main.Base.NetworkCommunicationSeting> { new torlaRia.Main.Base.NetworkCommunicationSeting { IP = "127.0.0.1", Port = Environment.GetEnvironmentVariable("INTEG_NETWORK_PORT"), Enabled = true } });
            // With the serial port setting off, the unblacklisted pty is not probed, and only the
            // network PCB is expected.
            iProfile.SetValue("Instrument", "EnabledSerialport", "False", GlobalParameters.ProfileFilePath);

            FormEntry window = new FormEntry();
            typeof(FormEntry).GetMethod("ScanInstrument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
            iInstrumentBox box = (iInstrumentBox)typeof(FormEntry).GetField("instrumentBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            Assert.Equal(new[] { "iPCB" }, box.Controls.OfType<iInstrumentItem>().Select(c => c.Instrument.GetType().Name).ToArray());
        }

        [Fact]
        public void Report_settings_store_the_folder_the_excel_password_and_numbers_as_text()
        {
            string folder = Path.Combine(_dir, "reports");
            using (FormCertifiicate settings = new FormCertifiicate())
            {
                settings.Show();
                Find<TextBox>(settings, "txtDefaultDir").Text = folder;
                Find<CheckBox>(settings, "cbLock").Checked = true;
                // The password is typed with spaces around it; the saved value below is trimmed.
                Find<TextBox>(settings, "tbpassword").Text = " s3cret ";
                Find<RadioButton>(settings, "radioButton2").Checked = true;
                Find<Button>(settings, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, settings.DialogResult);
            }
            // OK creates the folder and saves the settings, which GlobalParameters reads back.
            Assert.True(Directory.Exists(folder));
            Assert.Equal(folder, iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath));
            Assert.True(GlobalParameters.IsLockExcel);
            Assert.True(GlobalParameters.IsTextExcel);
            Assert.Equal("s3cret", GlobalParameters.LockExcelPassWord);
            // A fresh form loads the saved password and number choice.
            using (FormCertifiicate again = new FormCertifiicate())
            {
                Assert.Equal("s3cret", Find<TextBox>(again, "tbpassword").Text);
                Assert.True(Find<RadioButton>(again, "radioButton2").Checked);
            }
        }

        [Fact]
        public void Report_settings_open_shows_the_folder_through_the_shell()
        {
            _env["INTEG_FOLDER"] = Path.Combine(_dir, "reports");
            Run(nameof(OpenReportFolder));
            // The recorded log holds just the shell call with the folder path.
            Assert.Equal("ShellExecute " + _env["INTEG_FOLDER"], File.ReadAllText(_env["STUB_LOG"]).Trim());
        }

        private static void OpenReportFolder()
        {
            using (FormCertifiicate settings = new FormCertifiicate())
            {
                settings.Show();
                Find<TextBox>(settings, "txtDefaultDir").Text = Environment.GetEnvironmentVariable("INTEG_FOLDER");
                // A failed open shows the program's "directory invalid" message: closed, so that the assertion tells.
                OnForm("Message info", Close);
                // The message closer was armed before the click, because the click blocks while a
                // modal message is open.
                Find<Button>(settings, "btnManageDir").PerformClick();
            }
        }

        [Fact]
        public void Breather_valve_template_is_imported_under_its_fixed_name_and_deleted()
        {
            _env["INTEG_SOURCE"] = Write("valve.xls", "breather valve template");
            Run(nameof(ImportAndDeleteBreatherValve));
        }

        private static void ImportAndDeleteBreatherValve()
        {
            iProfile.SetValue("Langs", "Culture", "en-US", GlobalParameters.ProfileFilePath);
            // The template is stored under this fixed name whatever the source file is called.
            string stored = Path.Combine(Application.StartupPath, "en-US", "Templates", "iAPC2", "Custom", "BREAtherValve.xls");
            FormEntry window = new FormEntry();
            // The file dialog gets the chosen file, then the result message is confirmed.
            OnForm("Open", dialog =>
            {
                WindowHelpers.FileName(dialog).Text = Environment.GetEnvironmentVariable("INTEG_SOURCE");
                WindowHelpers.All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                // Armed inside the dialog handler, because the result message appears only after
                // the file dialog closes.
                OnForm("Export all information", Close);
            });
            // The handler blocks while the dialog and its message are modal, so the file is in
            // place when it returns.
            Invoke(window, "importToolStripMenuItem_Click");
            Assert.Equal("breather valve template", File.ReadAllText(stored));
            // Delete shows a message with the same title, so its closer is armed before the call.
            OnForm("Export all information", Close);
            Invoke(window, "deleteToolStripMenuItem_Click");
            Assert.False(File.Exists(stored));
        }

        [Fact]
        public void Error_log_export_zips_the_logs_with_the_password()
        {
            string reports = Path.Combine(_dir, "reports");
            Directory.CreateDirectory(reports);
            iProfile.SetValue("Globalization", "DefaultDirectory", reports, GlobalParameters.ProfileFilePath);
            string logs = GlobalParameters.SoftwareAppDataRoamingDirectoryPath + "\\Logs";
            Directory.CreateDirectory(logs);
            File.WriteAllText(logs + "\\Error_2026-01-01.log", "a logged error");
            // FormEntry is not closed: its closing ends the process.
            OnForm("Save As", dialog => WindowHelpers.All(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick());
            Invoke(new FormEntry(), "menuErrorlog_Click");
            // The zip's name carries today's date; Single requires exactly one match.
            string zip = Directory.GetFiles(reports, "Telveria_Land_ErrorLog_" + DateTime.Now.ToString("yyyyMMdd") + "*").Single();
            string extracted = Path.Combine(_dir, "extracted");
            // A wrong password makes extraction throw; the one the export uses extracts the logged
            // file.
            Assert.ThrowsAny<Exception>(() => new ZipHelper().Extract(zip, "wrong", extracted));
            Assert.True(new ZipHelper().Extract(zip, "123", extracted));
            Assert.Equal("a logged error", File.ReadAllText(Path.Combine(extracted, "Error_2026-01-01.log")));
        }

        [Fact]
        public void Check_for_update_installs_the_updater_and_starts_it_with_the_program_in_base64()
        {
            // The updater shipped beside the program is one that records the argument it is started with.
            _env["INTEG_RECORD"] = Path.Combine(_dir, "updater-arguments.txt");
            _env["INTEG_UPDATER"] = Path.Combine(_dir, "LiveUpdater.exe");
            // Compiles a small executable at INTEG_UPDATER that writes its first argument to the
            // file named by INTEG_RECORD.
            CompilerResults recorder = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[] { "System.dll" }, _env["INTEG_UPDATER"]) { GenerateExecutable = true },
                "static class Recorder { static void Main(string[] args) { System.IO.File.WriteAllText(System.Environment.GetEnvironmentVariable(\"INTEG_RECORD\"), args[0]); } }");
            Assert.False(recorder.Errors.HasErrors);
            Run(nameof(CheckForUpdate));
            // The argument is Base64 of key=value pairs joined by '&', decoded with
            // Encoding.Default.
            string[] arguments = Encoding.Default.GetString(Convert.FromBase64String(File.ReadAllText(_env["INTEG_RECORD"]))).Split('&');
            // The keys are expected in exactly this order.
            Assert.Equal(new[] { "SoftWarePID", "SoftWareFileName", "SoftWareName", "SoftWareVersion", "SoftWareUpdatePackURL", "SoftWareUpdateINIURL", "SoftWareCulture", "SoftWareCoverPath", "SoftWareCompany" }, arguments.Select(a => a.Split('=')[0]));
            // The version is the program's with ".0" appended, and the cover path is the base
            // directory without a trailing slash.
            Assert.Contains("SoftWareVersion=" + GlobalParameters.SoftVersion + ".0", arguments);
            Assert.Contains("SoftWareUpdatePackURL=http://127.0.0.1:8080/Land.zip", arguments);
            Assert.Contains("SoftWareUpdateINIURL=http://127.0.0.1:8080/Land.ini", arguments);
            Assert.Contains("SoftWareCoverPath=" + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'), arguments);
            Assert.Contains("SoftWareCompany=Telveria", arguments);
        }

        private static void CheckForUpdate()
        {
            // The recorder goes where the handler looks for the shipped updater; the handler
            // copies it to the roaming folder before starting it.
            string shipped = Path.Combine(Application.StartupPath, "LiveUpdater");
            Directory.CreateDirectory(shipped);
            File.Copy(Environment.GetEnvironmentVariable("INTEG_UPDATER"), Path.Combine(shipped, "LiveUpdater.exe"), true);
            try
            {
                Invoke(new FormEntry(), "checkForUpdateToolStripMenuItem_Click");
                Assert.True(File.Exists(GlobalParameters.SoftwareAppDataRoamingDirectoryPath + "\\LiveUpdater.exe"));
                // Wait needs a reference type: "" signals that the record file exists, and null
                // keeps polling.
                Wait(() => File.Exists(Environment.GetEnvironmentVariable("INTEG_RECORD")) ? "" : null);
            }
            finally
            {
                // The shipped updater folder is removed even when an assertion fails.
                Directory.Delete(shipped, true);
            }
        }

        /// <summary>
        /// Returns a path in the test folder, so it can be handed to a body through _env.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return WindowHelpers.Find<T>(parent, name);
        }

        private static List<Form> OpenForms()
        {
            // A copy of the open forms, so callers can filter it while forms open and close.
            return Application.OpenForms.Cast<Form>().ToList();
        }

        private static void Invoke(FormEntry window, string handler)
        {
            // Handlers are called with a null sender and EventArgs.Empty.
            typeof(FormEntry).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
        }

        private static void Close(Form form)
        {
            form.Close();
        }

        /// <summary>Acts on the next visible form titled title, from the modal loop of the dialog the job shows.</summary>
        private static void OnForm(string title, Action<Form> act)
        {
            // A Windows Forms timer ticks on its thread's message loop, so it fires inside the
            // modal loop of the dialog the next call shows, checking every 100 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form form = OpenForms().FirstOrDefault(f => f.Text == title && f.Visible);
                if (form != null)
                {
                    // Disposed before act, so it acts at most once even if act opens another modal
                    // loop.
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        private static T Wait<T>(Func<T> read) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            T value;
            // Polls every 100 ms for up to 90 s; a null left at timeout fails the assertion.
            while ((value = read()) == null && watch.ElapsedMilliseconds < 90000)
                Thread.Sleep(100);
            Assert.NotNull(value);
            return value;
        }

        private static Thread StartThread(Action body)
        {
            // STA for Windows Forms, and background so the thread does not keep the test process
            // alive.
            Thread thread = new Thread(() => body()) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>Runs the body (a static method of this class) in 006's folder (ProgramFolder) with this test's settings.</summary>
        private void Run(string body)
        {
            // Keeps each key's earlier value, possibly null, so the finally block also clears
            // variables that were unset before.
            Dictionary<string, string> before = _env.Keys.ToDictionary(k => k, Environment.GetEnvironmentVariable);
            foreach (KeyValuePair<string, string> variable in _env)
                Environment.SetEnvironmentVariable(variable.Key, variable.Value);
            try
            {
                // Runs the static method of this class named body in the program's folder.
                ProgramFolder.Run(typeof(IntegrationTests), body);
            }
            finally
            {
                foreach (KeyValuePair<string, string> variable in before)
                    Environment.SetEnvironmentVariable(variable.Key, variable.Value);
            }
        }
    }
}
