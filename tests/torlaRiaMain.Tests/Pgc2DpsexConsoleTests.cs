using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.PGC2.PSVTest;
using Selbera.Comm.Devices.PGC2.QuickTest;
using Selbera.Tests;
using torlaRia.Main.Base;
using torlaRia.Main.Instrument;
using torlaRia.Main.Instrument.iInstrumentApp;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// The jobs of 006's PGC2 console (iPGC2Instrument over iPGC2, reached over the network as the scan reaches it)
    /// against the simulator. The console's workers run on the test thread, which made the window, so their
    /// Invoke calls run in place.
    /// </summary>
    public class Pgc2ConsoleTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator = new InstrumentSimulator("pgc2", "serial=PGC2-T");
        private readonly iPGC2 _pgc2;
        private readonly iPGC2Instrument _console;

        public Pgc2ConsoleTests()
        {
            _pgc2 = new iPGC2(new NetworkCommunicationSeting { IP = "127.0.0.1", Port = _simulator.Port.ToString(), Enabled = true });
            Assert.True(_pgc2.Update());
            // the culture whose templates the exports fill, as 006's start puts it into the user's profile
            iProfile.SetValue("Langs", "Culture", "en-US", torlaRia.Main.GlobalParameters.ProfileFilePath);
            _console = new iPGC2Instrument(_pgc2);
            Assert.NotEqual(IntPtr.Zero, _console.Handle);
        }

        public void Dispose()
        {
            _console.Dispose();
            _pgc2.Dispose();
            _simulator.Dispose();
        }

        private static ISheet Sheet(string path, string name)
        {
            using (FileStream stream = File.OpenRead(path))
                return new HSSFWorkbook(stream).GetSheet(name);
        }

        /// <summary>Refresh lists the leak test with its result (the net time, start and end pressure); view reads its samples and chart.</summary>
        [Fact]
        public void LeakTestRefreshListsItsResultAndViewReadsItsSamples()
        {
            Assert.True((bool)WindowHelpers.Call(_console, "WorkLeakExport"));
            ListViewItem row = WindowHelpers.Field<ListView>(_console, "lstLeakInfo").Items.Cast<ListViewItem>().Single();
            LeakTestFileInfo info = (LeakTestFileInfo)row.Tag;
            Assert.Equal("LEAK-001", row.SubItems[1].Text);
            Assert.Equal((int.Parse(info.ActualCount) * int.Parse(info.WaitTimeSeconds)) + " s", row.SubItems[4].Text);
            Assert.Equal("500.0000kPa", row.SubItems[7].Text);
            Assert.Equal(double.Parse(info.EndP, CultureInfo.InvariantCulture).ToString("F4") + "kPa", row.SubItems[10].Text);

            WindowHelpers.Call(_console, "RefreshLeakData", info);
            Assert.Equal(int.Parse(info.ActualCount), WindowHelpers.Field<ListView>(_console, "lstLeakData").Items.Count);
            Assert.NotNull(WindowHelpers.Field<PictureBox>(_console, "picBoxLeak").Image);
        }

        /// <summary>Export writes the viewed leak test into the LeakDataLogger template: record, chart and samples.</summary>
        [Fact]
        public void LeakTestExportFillsTheTemplate()
        {
            ProgramFolder.Run(typeof(Pgc2ConsoleTests), nameof(ExportLeakTest));
        }

        private static void ExportLeakTest()
        {
            using (Pgc2ConsoleTests test = new Pgc2ConsoleTests())
            {
                iPGC2Instrument console = test._console;
                WindowHelpers.Call(console, "WorkLeakExport");
                ListViewItem row = WindowHelpers.Field<ListView>(console, "lstLeakInfo").Items[0];
                WindowHelpers.Call(console, "RefreshLeakData", row.Tag);
                string path = Path.Combine(Path.GetTempPath(), "pgc2-leak-" + Guid.NewGuid().ToString("N") + ".xls");
                try
                {
                    WindowHelpers.Call(console, "ExportLeakData", path, row);
                    LeakTestFileInfo info = (LeakTestFileInfo)row.Tag;
                    Assert.Equal(info.Guid, Sheet(path, "BaseInfo").GetRow(1).GetCell(3).StringCellValue);
                    Assert.Equal("500.0000kPa", Sheet(path, "BaseInfo").GetRow(13).GetCell(3).StringCellValue);
                    ISheet certificate = Sheet(path, "Certificate");
                    // the first sample's time stands as written, not under a line of the record
                    Assert.Equal(CellType.String, certificate.GetRow(32).GetCell(1).CellType);
                    Assert.Equal("500 kPa", certificate.GetRow(32).GetCell(2).StringCellValue);
                    Assert.Equal(info.ActualCount, certificate.GetRow(31 + int.Parse(info.ActualCount)).GetCell(0).StringCellValue);
                    Assert.Single(((HSSFPatriarch)certificate.DrawingPatriarch).Children);
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>View of a switch's quick test, on the worker thread the selection starts: the task, the DUT's result and the points.</summary>
        [Fact]
        public void QuickTestViewFillsTheTableFromTheWorker()
        {
            QuickTestFileInfo pressureSwitch = _pgc2.GetQuickTestInfos(0, 2)[1];
            Thread worker = new Thread(() => WindowHelpers.Call(_console, "RefreshQuickTestData", pressureSwitch));
            worker.Start();
            while (!worker.Join(20))
                Application.DoEvents();
            ListView table = WindowHelpers.Field<ListView>(_console, "lstQuickTestData");
            Assert.Equal(4 + 3, table.Items.Count);
            Assert.Equal("PS-201", table.Items[0].SubItems[1].Text);
            Assert.Equal("0.467kPa", table.Items[2].SubItems[2].Text);
            Assert.Equal(QuickTestDUTType.Ratio, ((QuickTestStruct)table.Tag).QuickTestDUTInfo.QuickTestDUTHeader.Category);
        }

        /// <summary>View of a logger file: the console reads the text of either decimal symbol into readings.</summary>
        [Fact]
        public void DataLoggerViewParsesEitherDecimalSymbol()
        {
            List<DataLoggerFileInfo> infos = _pgc2.GetDataLoggerInfos(0, 2);
            DataLoggerStruct dot = _console.GetDataLoggerDatas(infos[0]);
            DataLoggerStruct comma = _console.GetDataLoggerDatas(infos[1]);
            Assert.Equal(new[] { "46", "44" }, infos.Select(i => i.DecimalSymbolIndex));
            Assert.Equal(int.Parse(infos[0].ActualCount), dot.DataLoggerData.PressureValue.Count);
            Assert.Equal(100.0, dot.DataLoggerData.PressureValue[0]);
            Assert.Equal(101.325, dot.DataLoggerData.Atmosphere[0]);
            Assert.Equal(int.Parse(infos[1].ActualCount), comma.DataLoggerData.PressureValue.Count);
            Assert.True(comma.DataLoggerData.PressureValue.All(p => p > 90 && p < 110));
            Assert.NotNull(dot.DataLoggerImage);
        }

        /// <summary>Export all writes one workbook a PSV test, each with its set pressure (the test's result).</summary>
        [Fact]
        public void PsvExportAllWritesEachTestWithItsSetPressure()
        {
            // Here, outside the program's folder, the PSVTest.xls template is missing: Export all writes nothing, and
            // shows no message that it did (Answer fails on a message it has no answer for).
            Assert.True((bool)WindowHelpers.Call(_console, "DoworkPSVExport"));
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "pgc2-" + Guid.NewGuid().ToString("N"))).FullName;
            WindowHelpers.Answer(() => WindowHelpers.Call(_console, "btnExportAllPSV_Click", _console, EventArgs.Empty), "OK", WindowHelpers.PickFolder(folder));
            Assert.Empty(Directory.GetFiles(folder));
            Directory.Delete(folder);

            ProgramFolder.Run(typeof(Pgc2ConsoleTests), nameof(ExportAllPsvTests));
        }

        private static void ExportAllPsvTests()
        {
            using (Pgc2ConsoleTests test = new Pgc2ConsoleTests())
            {
                iPGC2Instrument console = test._console;
                Assert.True((bool)WindowHelpers.Call(console, "DoworkPSVExport"));
                PSVTestFileInfo info = (PSVTestFileInfo)WindowHelpers.Field<ListView>(console, "lstPSVInfo").Items[0].Tag;
                string folder = Path.Combine(Path.GetTempPath(), "pgc2-psv-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    WindowHelpers.Call(console, "ExportAllPSVTest", false, folder);
                    string file = Directory.GetFiles(folder).Single();
                    Assert.Contains("PSV-001", file);
                    Assert.Equal("350.000kPa", Sheet(file, "BaseInfo").GetRow(22).GetCell(3).StringCellValue);
                    Assert.Equal(info.ActualCount + 29, Sheet(file, "Certificate").LastRowNum);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>Delete all as the console does it (each listed file by its id); a file already gone reports failure.</summary>
        [Fact]
        public void DeleteAllRemovesEveryQuickTest()
        {
            List<QuickTestFileInfo> infos = _pgc2.GetQuickTestInfos(0, 2);
            Assert.All(infos, i => Assert.True(_pgc2.DeleteFileByGuid(i.ID, DataManagerType.QuickTest)));
            Assert.Equal(0, _pgc2.GetFileCount(DataManagerType.QuickTest));
            Assert.False(_pgc2.DeleteFileByGuid(infos[0].ID, DataManagerType.QuickTest));
        }
    }

    /// <summary>
    /// The jobs of 006's DPS-EX console (DPSEXInstrumentConsole over iDPSEX on a serial port, as the scan opens it)
    /// against the simulator of a module with two ranges.
    /// </summary>
    public class DpsexConsoleTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly iDPSEX _dps;
        private readonly DPSEXInstrumentConsole _console;

        public DpsexConsoleTests()
        {
            string link = Path.Combine(Path.GetTempPath(), "ttyDPSEX" + Guid.NewGuid().ToString("N").Substring(0, 8));
            _simulator = InstrumentSimulator.OnPty(link, "dpsex", "ranges=2");
            _dps = new iDPSEX(link, 4800, Parity.None, 8, StopBits.Two);
            Assert.True(_dps.Update());
            _console = new DPSEXInstrumentConsole(_dps);
            Assert.NotEqual(IntPtr.Zero, _console.Handle);
        }

        public void Dispose()
        {
            WindowHelpers.Field<System.Timers.Timer>(_console, "timer1").Stop();
            _console.Dispose();
            _dps.Dispose();
            _simulator.Dispose();
        }

        private double Reading()
        {
            return double.Parse(WindowHelpers.Field<Label>(_console, "lblPressure").Text, CultureInfo.InvariantCulture);
        }

        /// <summary>Refresh all shows the live reading with its unit, the temperature and the module's ranges.</summary>
        [Fact]
        public void RefreshShowsReadingTemperatureAndRanges()
        {
            WindowHelpers.Call(_console, "RefreshUI", new object[] { null });
            WindowHelpers.Field<System.Timers.Timer>(_console, "timer1").Stop();
            Assert.InRange(Reading(), 0.06, 0.18);
            Assert.Equal("kPa", WindowHelpers.Field<Label>(_console, "lblPressureUnit").Text);
            Assert.InRange(double.Parse(WindowHelpers.Field<Label>(_console, "lblTemperature").Text, CultureInfo.InvariantCulture), 22.1, 22.9);
            ComboBox ranges = WindowHelpers.Field<ComboBox>(_console, "cbRangeList");
            Assert.Equal(new object[] { "(-100 ~ 500)kPa", "(-100 ~ 1000)kPa" }, ranges.Items.Cast<object>());
            Assert.Equal("(-100 ~ 500)kPa", ranges.SelectedItem);
        }

        /// <summary>The unit chosen and saved goes to the module; readings and ranges follow it; zero and its cancel act on the reading.</summary>
        [Fact]
        public void UnitSettingZeroAndCancel()
        {
            WindowHelpers.Call(_console, "RefreshUI", new object[] { null });
            WindowHelpers.Field<ComboBox>(_console, "cbxPressureUnit").Text = "bar";
            WindowHelpers.Call(_console, "SaveConfigs", new object[] { null });
            WindowHelpers.Field<System.Timers.Timer>(_console, "timer1").Stop();
            Assert.Equal("bar", WindowHelpers.Field<Label>(_console, "lblPressureUnit").Text);
            Assert.InRange(Reading(), 0.0006, 0.0018);
            Assert.Equal("(-1 ~ 5)bar", WindowHelpers.Field<ComboBox>(_console, "cbRangeList").SelectedItem);

            Assert.True(_dps.SetZeroFunction());
            Assert.InRange(_dps.GetPressureStruct().Value, -0.0002, 0.0002);
            Assert.True(_dps.ResetZeroFunction());
            Assert.InRange(_dps.GetPressureStruct().Value, 0.0006, 0.0018);
        }

        /// <summary>A read that fails (the module gone) takes the live view offline; the next probe finds nothing.</summary>
        [Fact]
        public void FailedReadTakesTheConsoleOffline()
        {
            _console.IsOnline = true;
            _simulator.Dispose();
            Assert.ThrowsAny<Exception>(() => _dps.GetPressureStruct());
            WindowHelpers.Call(_console, "Timer1_Elapsed", null, null);
            Assert.False(_console.IsOnline);
            Assert.False(_dps.IsExist());

            // Refresh all with the module gone leaves the console usable: panels enabled, cursor back.
            WindowHelpers.Call(_console, "RefreshUI", new object[] { null });
            WindowHelpers.Field<System.Timers.Timer>(_console, "timer1").Stop();
            Assert.True(WindowHelpers.Field<Panel>(_console, "pnlInfo").Enabled);
            Assert.True(WindowHelpers.Field<Control>(_console, "tabLogging").Enabled);
            Assert.Equal(Cursors.Arrow, _console.Cursor);
        }
    }
}
