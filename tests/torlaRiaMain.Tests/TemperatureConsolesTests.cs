using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Selbera.Domain.Thermology;
using Selbera.Tests;
using torlaRia.Main;
using torlaRia.Main.Base;
using torlaRia.Main.Instrument;
using Xunit;
using ATCResultSearch = Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition.DIResultSearchCandition;
using PCBResultSearch = Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition.DIResultSearchCandition;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// The jobs of 006's temperature consoles (atcInstrument, IPCBInstrument, rtcInstrument, UTCInstrument) as the main
    /// window joins them: the scan's network wrapper (iATC, iPCB, iRTC, iUTC) on the simulator, the console the card
    /// opens, its buttons clicked and its dialogs answered. The simulator starts with six executed calibrations
    /// (option results=6: bimetallic thermometers TI-1, TI-3, TI-5, temperature switches TS-2, TS-4, TS-6, the later
    /// ones failing) and records a control curve at each set-point. Each console is its own copy of the code, so each
    /// job runs on all four.
    /// </summary>
    public class TemperatureConsolesTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "temperature-consoles-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string _configBefore = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private InstrumentSimulator _simulator;
        private iInstrument _instrument;
        private Form _console;

        public TemperatureConsolesTests()
        {
            // The profile and the temporary files in a folder of this test. The consoles take their export templates
            // from <StartupPath>\<culture>\Templates; the test host's StartupPath is the SDK's, so the culture names
            // the en-US folder beside this assembly, relative to it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            string culture = Uri.UnescapeDataString(new Uri(Application.StartupPath + "/").MakeRelativeUri(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "en-US"))).OriginalString);
            torlaRia.Main.Instrument.iProfile.SetValue("Langs", "Culture", culture, GlobalParameters.ProfileFilePath);
            // The folder the export dialogs open in (Mono's dialog would start in the last test's, deleted, folder).
            torlaRia.Main.Instrument.iProfile.SetValue("Globalization", "DefaultDirectory", _dir, GlobalParameters.ProfileFilePath);
        }

        public void Dispose()
        {
            _console?.Dispose();
            _simulator?.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configBefore);
            Directory.Delete(_dir, true);
        }

        /// <summary>As iInstrumentBox lists a network instrument (Network.Json at the simulator) and its card opens the console.</summary>
        private void Open(string family, string options = "results=6")
        {
            _simulator = new InstrumentSimulator(family, options);
            NetworkCommunicationSeting setting = new NetworkCommunicationSeting { IP = "127.0.0.1", Port = _simulator.Port.ToString(), Enabled = true };
            _instrument = family switch
            {
                "atc" => new iATC(setting),
                "pcb" => new iPCB(setting),
                "rtc" => new iRTC(setting),
                _ => new iUTC(setting)
            };
            Assert.True(_instrument.Update());
            _instrument.CustomName = _instrument.SerialNumber;
            _console = (Form)Activator.CreateInstance(_instrument.InstrumentType, _instrument);
            _console.Show();
        }

        private T Find<T>(string name) where T : Control
        {
            return WindowHelpers.Find<T>(_console, name);
        }

        private T Field<T>(string name)
        {
            return WindowHelpers.Field<T>(_console, name);
        }

        /// <summary>
        /// Runs act while a timer on this thread answers the modal windows it opens, as a user would: the refresh
        /// filter (filter, then OK), the save dialog (the file name typed, Save), the message boxes (Yes, else OK).
        /// </summary>
        private static void Answering(Action act, Action<PCBTaskRefreshConfig> filter = null, string saveAs = null)
        {
            HashSet<Form> answered = new HashSet<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (!answered.Add(form))
                            continue;
                        if (form is PCBTaskRefreshConfig dialog)
                            filter?.Invoke(dialog);
                        ComboBox fileName = WindowHelpers.All(form).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        if (fileName != null)
                            fileName.Text = saveAs;
                        WindowHelpers.All(form).OfType<Button>().Where(b => new[] { "OK", "Save", "Yes" }.Contains(b.Text)).OrderByDescending(b => b.Text == "Yes").First().PerformClick();
                    }
                };
                timer.Start();
                act();
            }
        }

        /// <summary>Refresh, the filter answered, until the console has put the results into its tree.</summary>
        private TreeView Refresh(Action<PCBTaskRefreshConfig> filter = null)
        {
            Answering(() => Find<Button>("btnTaskRefresh").PerformClick(), filter ?? (dialog => { }));
            WindowHelpers.Pump(() => Find<Control>("tabPanelTask").Enabled);
            return Find<TreeView>("tvTasks");
        }

        private TreeNode Node(string dut)
        {
            return Find<TreeView>("tvTasks").Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text.StartsWith(dut + "_"));
        }

        /// <summary>A result selected in the tree: the console reads it and fills its task data list.</summary>
        private List<ListViewItem> View(string dut)
        {
            Find<TreeView>("tvTasks").SelectedNode = Node(dut);
            return Find<ListView>("lstTaskData").Items.Cast<ListViewItem>().ToList();
        }

        /// <summary>The results' pass/fail by DUT name, as the wrapper's search hands them over.</summary>
        private Dictionary<string, bool> Passed()
        {
            return _instrument switch
            {
                iATC atc => atc.GetQueryResults(new ATCResultSearch()).ToDictionary(r => r.DUTName, r => r.IsPassed),
                iPCB pcb => pcb.GetQueryResults(new PCBResultSearch()).ToDictionary(r => r.DUTName, r => r.IsPassed),
                iRTC rtc => rtc.GetQueryResults(new PCBResultSearch()).ToDictionary(r => r.DUTName, r => r.IsPassed),
                iUTC utc => utc.GetQueryResults(new PCBResultSearch()).ToDictionary(r => r.DUTName, r => r.IsPassed),
                _ => null
            };
        }

        private int ResultCount()
        {
            return _instrument switch
            {
                iATC atc => atc.DeviceInstance.GetResultCount(new ATCResultSearch()).Result,
                iPCB pcb => pcb.DeviceInstance.GetResultCount(new PCBResultSearch()).Result,
                iRTC rtc => rtc.DeviceInstance.GetResultCount(new PCBResultSearch()).Result,
                iUTC utc => utc.DeviceInstance.GetResultCount(new PCBResultSearch()).Result,
                _ => -1
            };
        }

        /// <summary>The temperature controller behind the wrapper (the ATC's own device class, the PCB family's for the others).</summary>
        private Selbera.Comm.Devices.PCBBase Controller()
        {
            return (Selbera.Comm.Devices.PCBBase)_instrument.GetType().GetProperty("DeviceInstance").GetValue(_instrument);
        }

        private int CurveCount()
        {
            return _instrument is iATC atc ? atc.DeviceInstance.GetApplicationDataCount("CONTrolcurve").Result
                : Controller().GetApplicationDataCount("CONTrolcurve").Result;
        }

        private static double Number(string text)
        {
            return double.Parse(new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray()), CultureInfo.InvariantCulture);
        }

        private static string[] Row(ISheet sheet, int row)
        {
            return sheet.GetRow(row).Cells.Select(c => c.ToString()).Where(t => t.Length > 0).ToArray();
        }

        [Fact]
        public void RefreshFilterHandsOverTheCheckedCategoriesTheLatestAndWholeDays()
        {
            using (PCBTaskRefreshConfig dialog = new PCBTaskRefreshConfig())
            {
                dialog.Show();
                CheckedListBox categories = (CheckedListBox)dialog.Controls.Find("cklbxType", true).Single();
                Assert.Equal(14, categories.CheckedItems.Count);
                categories.SetItemChecked(categories.Items.IndexOf("Switch"), false);
                ((CheckBox)dialog.Controls.Find("cbLatest", true).Single()).Checked = true;
                ((NumericUpDown)dialog.Controls.Find("nudLastest", true).Single()).Value = 3;
                ((CheckBox)dialog.Controls.Find("cbExecuteTime", true).Single()).Checked = true;
                ((DateTimePicker)dialog.Controls.Find("dtpStart", true).Single()).Value = new DateTime(2026, 5, 1, 15, 0, 0);
                ((DateTimePicker)dialog.Controls.Find("dtpEnd", true).Single()).Value = new DateTime(2026, 5, 3, 9, 0, 0);
                ((Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();

                PCBResultSearch condition = dialog.ResultConditions;
                Assert.Equal(13, condition.DeviceCategory.Count);
                Assert.DoesNotContain((int)Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Switch, condition.DeviceCategory);
                Assert.Equal(3, condition.LatestCount);
                // The start is exclusive, the end inclusive: the whole start and end days are kept.
                Assert.Equal(new DateTime(2026, 5, 1).AddTicks(-1), condition.ExecutedStartTime);
                Assert.Equal(new DateTime(2026, 5, 4).AddTicks(-1), condition.ExecutedEndTime);
            }
        }

        [Theory]
        [InlineData("atc")]
        [InlineData("pcb")]
        [InlineData("rtc")]
        [InlineData("utc")]
        public void RefreshPutsTheResultsTheFilterKeepsUnderTheirCategory(string family)
        {
            Open(family);
            TreeView tree = Refresh(dialog =>
            {
                CheckedListBox categories = (CheckedListBox)dialog.Controls.Find("cklbxType", true).Single();
                categories.SetItemChecked(categories.Items.IndexOf("Switch"), false);
                ((CheckBox)dialog.Controls.Find("cbLatest", true).Single()).Checked = true;
                ((NumericUpDown)dialog.Controls.Find("nudLastest", true).Single()).Value = 2;
            });

            // No switch; of the thermometers the two latest, the newest first.
            TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Bimetallic thermometer(2)", root.Text);
            Assert.Equal(new[] { "TI-5", "TI-3" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text.Substring(0, n.Text.IndexOf('_'))));
        }

        /// <summary>
        /// The first point of a result read three times, as the device stores a point of several readings: the
        /// reference 0.1 and the indication 0.3 higher at each reading, the point's values their means.
        /// </summary>
        private void ReadFirstPointThrice(string dut)
        {
            ATC.Documenting.Serialization.DIResults.DIResult atcResult = null;
            Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIResult pcbResult = null;
            if (_instrument is iATC atc)
                atcResult = atc.DeviceInstance.GetResult(atc.DeviceInstance.GetResultHeaders(new ATCResultSearch(), 0, 100).Result.Single(r => r.DUTName == dut).Id.ToString()).Result;
            else
                pcbResult = Controller().GetResult(Controller().GetResultHeaders(new PCBResultSearch(), 0, 100).Result.Single(r => r.DUTName == dut).Id.ToString()).Result;
            var point = (atcResult?.ResultData ?? pcbResult.ResultData).ProcessResultPointLists[0].ResultPoints[0];
            double input = point.InputValue, output = point.OutputValue;
            point.ReadingCount = 3;
            point.InputProcessValues = new[] { input, input + 0.1, input + 0.2 };
            point.OutputProcessValues = new[] { output, output + 0.3, output + 0.6 };
            point.InputProccessDecimals = point.OutputProccessDecimals = new[] { 2, 2, 2 };
            point.InputValue = input + 0.1;
            point.OutputValue = output + 0.3;
            Assert.True((atcResult != null ? ((iATC)_instrument).DeviceInstance.AddResult(atcResult) : Controller().AddResult(pcbResult)).IsCorrect);
        }

        /// <summary>
        /// A thermometer's process points and a switch's contact points as the console shows them: each point's error
        /// is its indication less its input, the largest against the tolerance (also for each reading of a point read
        /// three times); the contact's differential gap is the closing less the opening value, the set-point error
        /// against its tolerance; and a result whose error stays within its tolerance is the one the instrument passed.
        /// </summary>
        [Theory]
        [InlineData("atc")]
        [InlineData("pcb")]
        [InlineData("rtc")]
        [InlineData("utc")]
        public void ViewShowsEachPointsErrorAgainstTheToleranceAsTheResultPassed(string family)
        {
            Open(family);
            ReadFirstPointThrice("TI-1");
            Refresh();
            Dictionary<string, bool> passed = Passed();

            foreach (string dut in new[] { "TI-1", "TI-5" })
            {
                List<ListViewItem> rows = View(dut);
                List<ListViewItem> points = rows.Where(r => r.Group?.Tag?.ToString().StartsWith("ProcessCycle") == true).ToList();
                Assert.Equal(Enumerable.Repeat("Up", dut == "TI-1" ? 5 : 3).Concat(Enumerable.Repeat("Down", 3)), points.Select(p => p.SubItems[1].Text));
                foreach (ListViewItem point in points)
                {
                    Assert.Equal(Math.Round(Number(point.SubItems[4].Text) - Number(point.SubItems[3].Text), 2), Number(point.SubItems[5].Text), 6);
                }
                ListViewItem total = rows.Single(r => r.Tag?.ToString() == "ProcessTotalData");
                Assert.Equal(points.Max(p => Math.Abs(Number(p.SubItems[5].Text))), Number(total.SubItems[2].Text), 6);
                Assert.Equal(passed[dut], Number(total.SubItems[2].Text) <= Number(total.SubItems[1].Text));
            }

            foreach (string dut in new[] { "TS-2", "TS-4" })
            {
                List<ListViewItem> rows = View(dut);
                List<ListViewItem> cycles = rows.Where(r => r.Tag?.ToString() == "ContactData").ToList();
                Assert.Equal(3, cycles.Count);
                foreach (ListViewItem cycle in cycles)
                {
                    double opened = Number(cycle.SubItems[3].Text), closed = Number(cycle.SubItems[4].Text);
                    Assert.Equal(Math.Round(closed - opened, 2), Number(cycle.SubItems[5].Text), 6);
                    Assert.True(closed > opened);
                }
                ListViewItem total = rows.Single(r => r.Tag?.ToString() == "ContactTotalData");
                Assert.Equal(passed[dut], Math.Abs(Number(total.SubItems[3].Text)) <= Number(total.SubItems[2].Text));
            }
        }

        /// <summary>A result of the family's kind for an instrument, as the console's error conversions take it.</summary>
        private static object ResultFor(string family, Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrument dut)
        {
            return family == "atc"
                ? new ATC.Documenting.Serialization.DIResults.DIResult { DUTInstrument = dut }
                : (object)new Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.DIResult { DUTInstrument = dut };
        }

        private double Error(string method, double output, double setPoint, object result)
        {
            return (double)_console.GetType().GetMethod(method).Invoke(_console, new object[] { output, setPoint, result });
        }

        /// <summary>
        /// A digital gauge's analog output (4..20 mA over -50..150) mapped back onto its input span: the error of the
        /// second point list is the mapped reading less the set point, in percent of the input span.
        /// </summary>
        [Theory]
        [InlineData("atc")]
        [InlineData("pcb")]
        [InlineData("rtc")]
        [InlineData("utc")]
        public void DigitalGaugeAnalogOutputErrorIsPercentOfTheInputSpan(string family)
        {
            Open(family);
            object result = ResultFor(family, new Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentDigitGauge
            {
                Category = Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.DigitalThermometer,
                InputInfo = new Selbera.Comm.Devices.PCB.Task.Serialization.DIRange { Lrv = -50, Urv = 150 },
                OutputInfo = new Selbera.Comm.Devices.PCB.Task.Serialization.DIRange { Lrv = -50, Urv = 150 },
                AnalogOutputInfo = new Selbera.Comm.Devices.PCB.Task.Serialization.DIRange { Lrv = 4, Urv = 20 },
                IsOutEnable = true
            });
            Assert.Equal(0, Error("TempToElecValueWithDigitalThermometer", 12, 50, result), 6);
            Assert.Equal(10, Error("TempToElecValueWithDigitalThermometer", 13.6, 50, result), 6);
        }

        /// <summary>
        /// A square-root transmitter (0..100 in, 4..20 mA out): the error is the reading less the output the curve
        /// expects (25 % of the input gives 4 + sqrt(0.25) * 16 = 12 mA), in percent of the output span, also at the
        /// lower range value.
        /// </summary>
        [Theory]
        [InlineData("atc")]
        [InlineData("pcb")]
        [InlineData("rtc")]
        [InlineData("utc")]
        public void SquareRootErrorIsTheReadingLessTheExpectedOutput(string family)
        {
            Open(family);
            object result = ResultFor(family, new Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentDigitGauge
            {
                Category = Selbera.Comm.Devices.PCB.Task.Types.InstrumentCategory.Transmitter,
                InputInfo = new Selbera.Comm.Devices.PCB.Task.Serialization.DIRange { Lrv = 0, Urv = 100 },
                OutputInfo = new Selbera.Comm.Devices.PCB.Task.Serialization.DIRange { Lrv = 4, Urv = 20 },
                XferFunction = new Selbera.Comm.Devices.PCB.Task.Serialization.DITxFunctions.DIStandardXferFunction { FunType = Selbera.Comm.Devices.PCB.Task.Types.XferFunType.SquareRoot }
            });
            Assert.Equal(0, Error("TempToElecValue", 12, 25, result), 6);
            Assert.Equal(10, Error("TempToElecValue", 13.6, 25, result), 6);
            Assert.Equal(0, Error("TempToElecValue", 4, 0, result), 6);
        }

        /// <summary>
        /// Export of the selected result into the family's Common.xls (the Report sheet: its device and reference
        /// header, the process rows from row 19), then as PDF, which Aspose refuses without a licence (no file), and
        /// Export all: one workbook a result into the folder, each with its own result's header only.
        /// </summary>
        [Theory]
        [InlineData("atc")]
        [InlineData("pcb")]
        [InlineData("rtc")]
        [InlineData("utc")]
        public void ExportWritesTheSelectedResultAndExportAllEveryResult(string family)
        {
            Open(family);
            Refresh();
            List<ListViewItem> shown = View("TI-3");
            string xls = Path.Combine(_dir, "TI-3.xls");
            Answering(() => Find<Button>("btnTaskExport").PerformClick(), saveAs: xls);
            // The report folder is the folder chosen, not the file (the next dialog starts there).
            Assert.Equal(_dir, torlaRia.Main.Instrument.iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath));

            ISheet report = WindowHelpers.Workbook(xls).GetSheet("Report");
            Assert.Equal(new[] { "Type", "Bimetallic thermometer", "Name", Find<Label>("lblReferNameR").Text }, Row(report, 1));
            Assert.Equal(new[] { "Name", "TI-3" }, Row(report, 2).Take(2));
            List<ListViewItem> points = shown.Where(r => r.Group?.Tag?.ToString().StartsWith("ProcessCycle") == true).ToList();
            for (int i = 0; i < points.Count; i++)
            {
                Assert.Equal(points[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text), Row(report, 20 + i).Take(5));
            }

            string pdf = Path.Combine(_dir, "TI-3.pdf");
            Answering(() => Find<Button>("btnTaskExport").PerformClick(), saveAs: pdf);
            Assert.False(File.Exists(pdf));

            string folder = Path.Combine(_dir, "all");
            Directory.CreateDirectory(folder);
            _console.GetType().GetMethod("TraverseTreeViewNodes", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_console, new object[] { Find<TreeView>("tvTasks").Nodes, folder, false });
            string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "TI-0001", "TI-0003", "TI-0005", "TS-0002", "TS-0004", "TS-0006" }, files.Select(f => f.Substring(0, 7)));
            Assert.All(files, f => Assert.EndsWith(".xls", f));
            // The switches go first: TI-3's workbook holds the header its own export holds, none of a switch's rows.
            ISheet all = WindowHelpers.Workbook(Path.Combine(folder, files.Single(f => f.StartsWith("TI-0003")))).GetSheet("Report");
            Assert.Equal(Enumerable.Range(1, 14).Select(r => Row(report, r)), Enumerable.Range(1, 14).Select(r => Row(all, r)));
        }

        /// <summary>The PCB's double-contact switch (option double_switch=1: TD-1, normally open, then normally closed): the switch type of each contact.</summary>
        [Fact]
        public void PcbDoubleContactSwitchShowsEachContactsSwitchType()
        {
            Open("pcb", "double_switch=1");
            Refresh();
            View("TD-1");
            Assert.Equal("Normal open,Normal close", Find<Label>("lblTemp4R").Text);
        }

        [Theory]
        [InlineData("atc")]
        [InlineData("pcb")]
        [InlineData("rtc")]
        [InlineData("utc")]
        public void DeleteRemovesTheSelectedResultAndDeleteAllTheRest(string family)
        {
            Open(family);
            Refresh();
            TreeNode node = Node("TS-4");
            Find<TreeView>("tvTasks").SelectedNode = node;
            Answering(() => Find<Button>("btnTaskDelete").PerformClick());
            Assert.Null(node.TreeView);
            Assert.Equal(5, ResultCount());
            Assert.DoesNotContain("TS-4", Passed().Keys);

            Find<TreeView>("tvTasks").SelectedNode = Node("TI-1");
            Answering(() => Find<Button>("btnTaskDeleteAll").PerformClick());
            Assert.Equal(0, ResultCount());
            Assert.Empty(Find<TreeView>("tvTasks").Nodes);
        }

        /// <summary>
        /// The data logger: Refresh lists the controller's curves (one a set-point), a selected one is read (its data
        /// file into the list, its image into the picture), exported into DataLogger.xls (Detail: the record, then the
        /// samples with their header; DataImage: the picture), deleted, and Delete all removes the rest.
        /// </summary>
        [Theory]
        [InlineData("atc")]
        [InlineData("pcb")]
        [InlineData("rtc")]
        [InlineData("utc")]
        public void DataLoggerListsViewsExportsAndDeletesTheControlCurves(string family)
        {
            // System.Drawing hands the consoles' '\' paths to libgdiplus: stubs/gdipath maps them (stubs/env.sh preloads it).
            Assert.Contains("gdipath", Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "");
            Open(family);
            // Two set-points given at the instrument: two control curves.
            foreach (double target in new[] { 60.0, 40.0 })
            {
                Temperature setPoint = new Temperature(target, TemperatureUnit.C);
                Assert.True((_instrument is iATC atc ? atc.DeviceInstance.SetTargetTemperature(setPoint) : Controller().SetTargetTemperature(setPoint)).IsCorrect);
                Thread.Sleep(1200);
            }
            ((ToolStrip)Find<Control>("tabInstrument")).Items["tabDataLogger"].PerformClick();
            Find<Button>("btnDataLoggerRefresh").PerformClick();
            ListView curves = Find<ListView>("lstDataLoggerHeader");
            Assert.Equal(new[] { "Curve 1", "Curve 2" }, curves.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

            // An earlier read of curve 1 that failed left its cache folder without the files: it is read again.
            Directory.CreateDirectory(T01DataLoggingCore.TemporaryDir + "\\" + new string(((TemControlDataLoggingInfo)curves.Items[0].Tag).Guid.Where(char.IsLetterOrDigit).ToArray()));
            curves.Items[0].Selected = true;
            WindowHelpers.Pump(() => Find<PictureBox>("pictureBox1").Image != null && curves.Enabled);
            ListView samples = Find<ListView>("lstDataLoggerResult");
            Assert.Equal(new[] { "NO.", "Time(s)", "SetPoint(C)", "Temperature(C)" }, samples.Columns.Cast<ColumnHeader>().Take(4).Select(c => c.Text));
            Assert.Equal(51, samples.Items.Count);
            Assert.Equal(60.0, double.Parse(samples.Items[50].SubItems[2].Text, CultureInfo.InvariantCulture), 3);

            string xls = Path.Combine(_dir, "curve.xls");
            Answering(() => Find<Button>("btnDataLoggerExport").PerformClick(), saveAs: xls);
            Assert.Equal(_dir, torlaRia.Main.Instrument.iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath));
            IWorkbook book = WindowHelpers.Workbook(xls);
            ISheet detail = book.GetSheet("Detail");
            Assert.Equal(new[] { "--", "Curve 1" }, Row(detail, 2).Take(2));
            Assert.Equal(new[] { "NO.", "Time(s)", "SetPoint(C)", "Temperature(C)" }, Row(detail, 3));
            Assert.Equal(samples.Items[50].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(s => s.Text), Row(detail, 54));
            Assert.Single(book.GetAllPictures());
            // The picture is registered as JPEG: its bytes are JPEG too.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, ((IPictureData)book.GetAllPictures()[0]).Data.Take(2).ToArray());

            Answering(() => Find<Button>("btnDataLoggerDelete").PerformClick());
            Assert.Equal(new[] { "Curve 2" }, curves.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Assert.Equal(1, CurveCount());
            Answering(() => Find<Button>("btnDataLoggerDeleteALL").PerformClick());
            Assert.Empty(curves.Items);
            Assert.Equal(0, CurveCount());
        }
    }
}
