/*
 * Drives the DPC-EX console window end to end against a serial simulator on a pseudo-terminal.
 * xUnit builds a new instance for each test, and the constructor sets up the device object and a
 * shown window. Most tests open a tab, fill its list through the console's own refresh, show a
 * file's data and then delete through the device. Exports run through ProgramFolder.Run so the
 * workbook templates can be found, and their cells are read back with NPOI. The remaining tests
 * call the device's calculations and the console's task query directly with fixed inputs, and
 * Dispose undoes everything the constructor set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Tests;
using torlaRia.Main;
using torlaRia.Main.Instrument;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// The jobs of 006's DPCEX console as the main window joins them: the scan's iDPCEX on the simulator's serial
    /// pty (family dpcex), its DPCEXInstrument listing, showing and deleting the device's files and tasks; and the
    /// rules iDPCEX and the console apply to them.
    /// </summary>
    public class DpcexConsoleTests : IDisposable
    {
        /// <summary>
        /// Scratch folder for this instance; the random suffix keeps separate runs from sharing the
        /// profile, the pty link or the exported files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dpcex-console-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Saved so Dispose can put the variable back as it was, including unset (null).
        /// </summary>
        private readonly string _configBefore = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly InstrumentSimulator _simulator;
        private readonly iDPCEX _instrument;
        private readonly DPCEXInstrument _console;

        public DpcexConsoleTests()
        {
            // The profile (culture en-US, as the program's first start writes it) in a folder of this test.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            // Written after the variable is changed and before any window exists, so the console
            // starts with this culture.
            torlaRia.Main.Instrument.iProfile.SetValue("Langs", "Culture", "en-US", GlobalParameters.ProfileFilePath);

            string link = Path.Combine(_dir, "ttyDPCEX");
            // The simulator must be up on the link before the iDPCEX below opens that path as its
            // serial port.
            _simulator = InstrumentSimulator.OnPty(link, "dpcex");
            // As iInstrumentBox builds a serial DPCEX and lists it.
            _instrument = new iDPCEX(link, 9600, Parity.None, 8, StopBits.One);
            // Update must return true before the console is built on the instrument; otherwise
            // every test in the class fails in its constructor.
            Assert.True(_instrument.Update());
            _instrument.CustomName = _instrument.SerialNumber;
            _console = new DPCEXInstrument(_instrument);
            // Shown so that the tab clicks and list refreshes below act on a live window.
            _console.Show();
        }

        /// <summary>
        /// Undoes the constructor in reverse order: the window first, then the simulator it talks
        /// to, then the environment variable, and last the scratch folder with everything written
        /// in it.
        /// </summary>
        public void Dispose()
        {
            _console.Close();
            _console.Dispose();
            _simulator.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configBefore);
            Directory.Delete(_dir, true);
        }

        private T Find<T>(string name) where T : Control
        {
            return WindowHelpers.Find<T>(_console, name);
        }

        /// <summary>A tab opened by a click, its list's Refresh, then its files listed.</summary>
        private ListView Refresh(string tab, Action refresh, string list)
        {
            ((ToolStrip)Find<Control>("tabInstrument")).Items[tab].PerformClick();
            // The refresh is passed in because each tab has its own; the snapshot one is private
            // and is reached by name through WindowHelpers.Call.
            refresh();
            // Waits up to 15 s for exactly two rows: the simulator holds two files of each kind,
            // which DeleteOneThenAll's counts of 1 and then 0 also rely on.
            WindowHelpers.Pump(() => Find<ListView>(list).Items.Count == 2, 15000);
            return Find<ListView>(list);
        }

        /// <summary>The data list once a file is selected (by the test or, where the console does, by the refresh).</summary>
        private ListView Shown(string list, string data, bool select = true)
        {
            // Passing false leaves a selection the console already made and only waits for the
            // data list to fill.
            if (select)
                Find<ListView>(list).Items[0].Selected = true;
            WindowHelpers.Pump(() => Find<ListView>(data).Items.Count > 0, 15000);
            return Find<ListView>(data);
        }

        /// <summary>Delete (the selected file) and Delete All, as the console's buttons call them.</summary>
        private void DeleteOneThenAll(DataManagerType kind, string name)
        {
            // Deletes the named file, expects one of the two left, then clears the whole kind and
            // expects none; it assumes exactly two files to start with.
            Assert.True(_instrument.DeleteFileByName(kind, name));
            Assert.Equal(1, _instrument.GetFileCount(kind));
            Assert.True(_instrument.DeleteAllFiles(kind));
            Assert.Equal(0, _instrument.GetFileCount(kind));
        }

        [Fact]
        public void DataLoggerFilesAreReadIntoTheirOwnTimedRowsAndDeleted()
        {
            ListView list = Refresh("tabDataLogger", _console.RefreshLogger, "lstLoggingList");
            // Each row's Tag carries the file info the console listed, which the data read below
            // needs.
            DataLoggerFileInfo info = (DataLoggerFileInfo)list.Items[0].Tag;
            DataLoggerStruct data = _console.GetDataLoggerDatas(info, 10240, 0);
            Assert.Equal(40, data.DataLoggerFileData.Count);
            // Times are compared as the current culture's DateTime.ToString text; row 3 is 1.5 s
            // after row 0, so the rows are 0.5 s apart.
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 0).ToString(), data.DataLoggerFileData[0].ChannelTime);
            // The first channel of row 0, compared to three decimal places.
            Assert.Equal(100.0, data.DataLoggerFileData[0].ChnnelDatas[0], 3);
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 1, 500).ToString(), data.DataLoggerFileData[3].ChannelTime);
            // The logger file is deleted by the record file name held in its user config.
            DeleteOneThenAll(DataManagerType.DataLogger, info.UserConfig.RecordFileName);
        }

        [Fact]
        public void LeakTestsAreListedTheFirstShownWithItsSamplesAndDeleted()
        {
            ListView list = Refresh("tabLeakTest", _console.RefreshLeakData, "lstLeakList");
            // The refresh already selects and shows the first test, so the helper only waits for
            // its samples.
            ListView data = Shown("lstLeakList", "lstLeakData", false);
            Assert.Equal(60, data.Items.Count);
            // Row 1's second column is the sample as the list formats it, with three decimals.
            Assert.Equal("499.980", data.Items[1].SubItems[1].Text);

            // Here, outside the program's folder, the LeakDataLogger.xls template is missing: Export all writes nothing,
            // and shows no message that it did (Answer fails on a message it has no answer for); a selection then
            // still shows its test's samples.
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "dpcex-" + Guid.NewGuid().ToString("N"))).FullName;
            WindowHelpers.Answer(() => WindowHelpers.Call(_console, "btnLeakExportAll_Click", _console, EventArgs.Empty), "OK", WindowHelpers.PickFolder(folder));
            // The export wrote no file into the picked folder, so it can be removed with a plain
            // Delete.
            Assert.Empty(Directory.GetFiles(folder));
            Directory.Delete(folder);
            // Both the selection and the data rows are cleared; otherwise the old 60 rows would
            // already satisfy Shown's wait and nothing new would be proved.
            list.SelectedItems.Clear();
            data.Items.Clear();
            // This time the test selects the row itself, and that selection alone loads the 60
            // samples again.
            Assert.Equal(60, Shown("lstLeakList", "lstLeakData").Items.Count);
            // Leak tests are deleted by their Name.
            DeleteOneThenAll(DataManagerType.LeakTest, ((LeakTestFileInfo)list.Items[0].Tag).Name);
        }

        [Fact]
        public void SnapshotsAreListedTheFirstShownAsAPictureAndDeleted()
        {
            // RefreshWorkSnap is private, so it is reached by name.
            Refresh("tabSnapShot", () => WindowHelpers.Call(_console, "RefreshWorkSnap"), "lstSnapList");
            // The picture arrives after the list has filled, so it gets a wait of its own.
            WindowHelpers.Pump(() => Find<PictureBox>("picBoxSnap").Image != null, 15000);
            // 160 is the width in pixels of the decoded picture.
            Assert.Equal(160, Find<PictureBox>("picBoxSnap").Image.Width);
            DeleteOneThenAll(DataManagerType.Snapshot, ((SnapShotFileInfo)Find<ListView>("lstSnapList").Items[0].Tag).Name);
        }

        [Fact]
        public void TasksOfTheQueriedTypeAreListedTheFirstShownWithItsErrorsAndDeleted()
        {
            // The query dialog's choice: only pressure transmitters (category 3).
            _console.TaskQueryCommon = new TaskQueryCommon(InstrumentCategorys.dicDPCExInstruments);
            // Key 0 of ConditionList holds the category filter as text.
            _console.TaskQueryCommon.ConditionList[0] = "3";
            ((ToolStrip)Find<Control>("tabInstrument")).Items["tabTask"].PerformClick();
            // DoWorkTask runs off the UI thread here, while the UI thread keeps pumping in Shown
            // until the found data appears.
            new Thread(() => WindowHelpers.Call(_console, "DoWorkTask", (object)null)).Start();
            ListView found = Shown("lstTaskList", "lstTaskFoundData", false);
            // Single proves that the category filter left one task in the list.
            TTask task = (TTask)Find<ListView>("lstTaskList").Items.Cast<ListViewItem>().Single().Tag;
            Assert.Equal("PT-101", task.Name);
            Assert.Equal(new[] { "1", "0.000", "4.0100", "0.062" }, found.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

            // Here, outside the program's folder, the Task.xls template is missing: the export and Export all write
            // nothing, and show no message that they did (Answer fails on a message it has no answer for).
            string saved = Path.Combine(_dir, "task.xls");
            // Answer fills the save dialog's name box with a path in the scratch folder and
            // presses Save.
            WindowHelpers.Answer(() => WindowHelpers.Call(_console, "btnExportTask_Click", _console, EventArgs.Empty), "Save", (Action<Form>)(dialog => WindowHelpers.FileName(dialog).Text = saved));
            // The template is missing, so not even an empty file is created.
            Assert.False(File.Exists(saved));
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "dpcex-" + Guid.NewGuid().ToString("N"))).FullName;
            WindowHelpers.Answer(() => WindowHelpers.Call(_console, "btnTaskExportAll_Click", _console, EventArgs.Empty), "OK", WindowHelpers.PickFolder(folder));
            Assert.Empty(Directory.GetFiles(folder));
            Directory.Delete(folder);

            // The device starts with three tasks (the query test lists PT-101, PS-201 and FT-301),
            // so one delete leaves two.
            Assert.True(_instrument.DeleteTaskByGuid(1, task));
            Assert.Equal(2, _instrument.GetTaskCount());
            // Deleting by the DPCEX category removes the two that remain.
            Assert.True(_instrument.DeleteTaskByCategory(InstrumentCategory.DPCEX));
            Assert.Equal(0, _instrument.GetTaskCount());
        }

        [Fact]
        public void PsvTestsAreListedShownWithTheirSamplesAndDeleted()
        {
            ListView list = Refresh("tabPSVTest", _console.RefreshPSVInfo, "lstPSVList");
            ListView data = Shown("lstPSVList", "lstPSVData");
            Assert.Equal(60, data.Items.Count);
            Assert.Equal("20.000", data.Items[1].SubItems[1].Text);
            DeleteOneThenAll(DataManagerType.PSVTestFile, ((PSVTestFileInfo)list.Items[0].Tag).RecordFileName);
        }

        [Fact]
        public void AttTestsAreListedShownWithTheirPointsAndDeleted()
        {
            ListView list = Refresh("tabAirTightness", _console.RefreshATTInfo, "lstATTList");
            ListView data = Shown("lstATTList", "lstATTData");
            Assert.Equal(5, data.Items.Count);
            Assert.Equal("1.594", data.Items[1].SubItems[2].Text);
            DeleteOneThenAll(DataManagerType.ATTTestFile, ((ATTTestFileInfo)list.Items[0].Tag).RecordFileName);
        }

        [Fact]
        public void QuickTestsAreListedShownWithTheirPointErrorsAndDeleted()
        {
            ListView list = Refresh("tabQuick", _console.RefreshQuickTestInfo, "lstQTTestList");
            ListView data = Shown("lstQTTestList", "lstQTTestDataList");
            Assert.Equal(5, data.Items.Count);
            Assert.Equal("-0.097", data.Items[1].SubItems[3].Text);
            DeleteOneThenAll(DataManagerType.QuickTestRecord, ((QuickTestFileInfo)list.Items[0].Tag).ID);
        }

        [Fact]
        public void TheConsoleExportsItsFilesAndTasksIntoTheProgramsTemplates()
        {
            // Runs the static method below in the program's folder, where the export templates
            // exist; that method builds its own test instance there.
            ProgramFolder.Run(typeof(DpcexConsoleTests), nameof(ExportsInTheProgramFolder));
        }

        /// <summary>Each export as its Export button calls it, from the file shown (the console writes the table it shows).</summary>
        private static void ExportsInTheProgramFolder()
        {
            // A fresh instance, so the simulator, profile and window are set up within the
            // program-folder run and are disposed at its end.
            using (DpcexConsoleTests t = new DpcexConsoleTests())
            {
                Func<string, string> file = name => Path.Combine(t._dir, name);
                // Opens the workbook again for each lookup and returns the cell's text; sheet rows
                // and columns count from zero, as NPOI counts them.
                Func<string, string, int, int, string> cell = (name, sheet, row, column) =>
                {
                    using (FileStream stream = File.OpenRead(file(name)))
                        return WorkbookFactory.Create(stream).GetSheet(sheet).GetRow(row).GetCell(column).ToString();
                };

                t.Refresh("tabLeakTest", t._console.RefreshLeakData, "lstLeakList");
                t.Shown("lstLeakList", "lstLeakData", false);
                // The export is called directly with the target path and the listed file info, so
                // no folder dialog is involved.
                WindowHelpers.Call(t._console, "ExportLeakData", file("leak.xls"), t.Find<ListView>("lstLeakList").Items[0].Tag);
                // BaseInfo carries the test pressure with its unit; the Certificate sheet carries
                // the same 499.980 that row 1 of the list shows.
                Assert.Equal("500.000kPa", cell("leak.xls", "BaseInfo", 13, 3));
                Assert.Equal("499.980", cell("leak.xls", "Certificate", 15, 1));

                t.Refresh("tabPSVTest", t._console.RefreshPSVInfo, "lstPSVList");
                t.Shown("lstPSVList", "lstPSVData");
                WindowHelpers.Call(t._console, "ExportPSVData", file("psv.xls"), t.Find<ListView>("lstPSVList").Items[0].Tag);
                Assert.Equal("20.000", cell("psv.xls", "Certificate", 13, 1));

                t.Refresh("tabAirTightness", t._console.RefreshATTInfo, "lstATTList");
                t.Shown("lstATTList", "lstATTData");
                WindowHelpers.Call(t._console, "ExportATTData", file("att.xls"), t.Find<ListView>("lstATTList").Items[0].Tag);
                Assert.Equal("1.594", cell("att.xls", "Certificate", 11, 2));

                t.Refresh("tabQuick", t._console.RefreshQuickTestInfo, "lstQTTestList");
                ListView points = t.Shown("lstQTTestList", "lstQTTestDataList");
                // The quick-test export also takes the point list's Tag, the data object the view
                // was built from.
                WindowHelpers.Call(t._console, "ExportQuickTestData", file("quick.xls"), t.Find<ListView>("lstQTTestList").Items[0].Tag, points.Tag);
                Assert.Equal("-0.097", cell("quick.xls", "Certificate", 18, 3));
                // A quick test without readings (the view shows it with headers only) still gets its report.
                QuickTestData noReadings = (QuickTestData)points.Tag;
                // The object shared with the view is changed in place; this is its last use here.
                noReadings.DataLists = null;
                WindowHelpers.Call(t._console, "ExportQuickTestData", file("quick-empty.xls"), t.Find<ListView>("lstQTTestList").Items[0].Tag, noReadings);
                // The report is still written: BaseInfo gets the device's serial number even with
                // no readings.
                Assert.Equal(t._instrument.SerialNumber, cell("quick-empty.xls", "BaseInfo", 2, 1));

                t.Refresh("tabSnapShot", () => WindowHelpers.Call(t._console, "RefreshWorkSnap"), "lstSnapList");
                WindowHelpers.Pump(() => t.Find<PictureBox>("picBoxSnap").Image != null, 15000);
                SnapShotFileInfo snapshot = (SnapShotFileInfo)t.Find<ListView>("lstSnapList").Items[0].Tag;
                WindowHelpers.Call(t._console, "ExportSnapData", file("snapshot.xls"), snapshot);
                Assert.Equal(snapshot.Name, cell("snapshot.xls", "BaseInfo", 2, 3));

                t._console.TaskQueryCommon = new TaskQueryCommon(InstrumentCategorys.dicDPCExInstruments);
                ((ToolStrip)t.Find<Control>("tabInstrument")).Items["tabTask"].PerformClick();
                new Thread(() => WindowHelpers.Call(t._console, "DoWorkTask", (object)null)).Start();
                t.Shown("lstTaskList", "lstTaskFoundData", false);
                // The found-data list's Tag holds the task data that the export writes.
                WindowHelpers.Call(t._console, "ExportTaskData", file("task.xls"), t.Find<ListView>("lstTaskFoundData").Tag);
                // The as-found figures, frozen in their sheet before the as-left ones take BaseInfo's cells.
                Assert.Equal(new[] { "0.100 %", "0.038 %" }, new[] { cell("task.xls", "AsFound", 7, 5), cell("task.xls", "AsFound", 8, 5) });
            }
        }

        [Fact]
        public void TheTaskQueryFiltersByCreationDateTypeAndNewestCountAndAMalformedConditionListsNothing()
        {
            // Reads the first three DPCEX task headers straight from the device; only the
            // console's filtering runs on them after that.
            List<TTask> tasks = _instrument.GetTaskCatalogList(InstrumentCategory.DPCEX, 0, 3);
            _console.TaskQueryCommon = new TaskQueryCommon(InstrumentCategorys.dicDPCExInstruments);
            Dictionary<int, string> conditions = _console.TaskQueryCommon.ConditionList;
            // GetQueryTaskHeader is private, and each call reads ConditionList again, so each edit
            // below changes the next result.
            Func<IEnumerable<string>> query = () => ((List<TTask>)WindowHelpers.Call(_console, "GetQueryTaskHeader", tasks)).Select(t => t.Name);

            // A fresh TaskQueryCommon passes all three tasks.
            Assert.Equal(new[] { "PT-101", "PS-201", "FT-301" }, query());
            // Key 1 is a date range, with the start and end separated by a comma; FT-301 falls
            // outside it.
            conditions[1] = "2026/05/04 00:00:00,2026/05/05 23:59:59";
            Assert.Equal(new[] { "PT-101", "PS-201" }, query());
            // The date condition is dropped so that only type and count filter the next query.
            conditions.Remove(1);
            // Key 0 takes a comma list of categories and key 3 a newest count; of the tasks in
            // category 3 or 17, only the newest one, FT-301, is kept.
            conditions[0] = "3,17";
            conditions[3] = "1";
            Assert.Equal(new[] { "FT-301" }, query());
            // A date without the comma and end part is malformed, and the whole query then returns
            // nothing rather than ignoring that condition.
            conditions[1] = "2026/05/04";
            Assert.Empty(query());
        }

        [Fact]
        public void QuickTestErrorsAreAbsoluteInTheInputUnitThroughTheChosenTransferAndDpStaysLinear()
        {
            // Input 0 to 1000 and output 4 to 20, so the output span is 16.
            QuickTestSetting setting = new QuickTestSetting
            {
                OutputType = TestOutputType.PressureTransmittermA,
                TransformMethod = QuickTestTransformMethod.Sqrt1,
                InputRange = new TRange { lRV = 0, uRV = 1000, Unit = 1133, Decimals = 3 },
                OutputRange = new TRange { lRV = 4, uRV = 20, Unit = 1211, Decimals = 4 },
                Accuracy = 0.25,
            };
            // Square-root transfer: 250 is a quarter of the input span, and its root is one half,
            // so the expected output is 4 + 0.5 x 16 = 12; the reading of 12 gives an error of 0.
            Assert.Equal(0, _instrument.CalculateQuickTestSinglePointError(250, 12, setting).DisplayError, 3);
            setting.TransformMethod = QuickTestTransformMethod.Linear1;
            // Linear transfer: 12 is half the output span and maps back to an input of 500, so the
            // error against 250 is +250, in the input unit and not in percent.
            Assert.Equal(250, _instrument.CalculateQuickTestSinglePointError(250, 12, setting).DisplayError, 3);
            // Both outputs of 12 map back to 500, giving errors of 0 at 500 and -250 at 750; the
            // larger magnitude is reported with its sign.
            Assert.Equal(-250, _instrument.CalculateQuickTestMaxError(new List<double> { 500, 750 }, new List<double> { 12, 12 }, setting).DisplayError, 3);
            setting.OutputType = TestOutputType.DP;
            setting.TransformMethod = QuickTestTransformMethod.Sqrt1;
            // A DP output ignores the chosen square root and stays linear, so the same reading
            // gives 250 again.
            Assert.Equal(250, _instrument.CalculateQuickTestSinglePointError(250, 12, setting).DisplayError, 3);
        }

        [Fact]
        public void SwitchTasksReportTheSetPointErrorOfSpanOrAbsoluteByCategoryAndTotalizersTheLargestKFactorError()
        {
            // The only pressure switch task, read in full together with its as-found result.
            TaskInstrument pressureSwitch = _instrument.GetTaskInstrumentAll(_instrument.GetTaskCatalogList(InstrumentCategory.PressureSwitch, 0, 1).Single());
            TaskCalculate ofSpan = _instrument.GetSwitchTaskCalculate(pressureSwitch, pressureSwitch.AsFoudResult);
            // For this category the set-point error is a share of span, 0.15, and the deadband is
            // 20.
            Assert.Equal(0.15, ofSpan.SetpointError, 3);
            Assert.Equal(20, ofSpan.Deadband, 3);

            // Changing the category to LoopTest and supplying a loop set point of 500 turns the
            // same set-point error into an absolute figure of 1.5.
            pressureSwitch.TTask.Category = (uint)InstrumentCategory.LoopTest;
            pressureSwitch.LoopInstrument = new LoopInstrument { setPoint = 500, deadZone = pressureSwitch.PressureInstrument.deadZone };
            Assert.Equal(1.5, _instrument.GetSwitchTaskCalculate(pressureSwitch, pressureSwitch.AsFoudResult).SetpointError, 3);

            // Two counted points built by hand: input 50 counted 510, and input 100 counted 985.
            Result counted = new Result { Datas = new List<TProcessPoints>() };
            foreach (double[] point in new[] { new[] { 50.0, 510 }, new[] { 100.0, 985 } })
            {
                TProcessPoints row = new TProcessPoints();
                row.Ups.Add(new TPoint { Input = (float)point[0], Output = (float)point[1] });
                counted.Datas.Add(row);
            }
            // The asserted -1.5 fits the second point: 985 against 100 x 10 = 1000 is -15, which
            // over 1000 in percent is -1.5, while the first point's +10 gives only 1.0.
            Assert.Equal(-1.5, _instrument.CalculateMaxError_VolumeTotalizers(10, 1000, counted).DisplayError, 3);
        }

        /// <summary>The firmware gate stops only firmware older than 0.33.21: a DPC-EX reporting 0.40.10 opens (a warning, were it shown, is closed).</summary>
        [Fact]
        public void FirmwareNewerThanTheGateOpens()
        {
            // A second simulator on its own link, reporting a newer firmware version.
            string link = Path.Combine(_dir, "ttyDPCEX040");
            using (InstrumentSimulator.OnPty(link, "dpcex", "version=V0.40.10"))
            using (iDPCEX instrument = new iDPCEX(link, 9600, Parity.None, 8, StopBits.One))
            using (System.Windows.Forms.Timer warning = new System.Windows.Forms.Timer { Interval = 50, Enabled = true })
            {
                // Every 50 ms any modal form is closed, so a warning raised inside Update cannot
                // block the test.
                warning.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                Assert.True(instrument.Update());
            }
        }

        [Fact]
        public void AFileGoneFromTheDeviceReadsAsEmptyData()
        {
            // The infos are read before the deletes, so the reads below ask for files that are no
            // longer on the device.
            LeakTestFileInfo leak = _instrument.GetLeakTestFileInfos(1, 0).Single();
            PSVTestFileInfo psv = _instrument.GetPSVTestFileInfos(1, 0).Single();
            DataLoggerFileInfo logger = _instrument.GetDataLoggerFileInfos(1, 0).Single();
            foreach (DataManagerType kind in new[] { DataManagerType.LeakTest, DataManagerType.PSVTestFile, DataManagerType.DataLogger })
                Assert.True(_instrument.DeleteAllFiles(kind));

            Assert.Empty(_console.DivideObtainData<LeakTestStruct>(leak, 10240).LeakTestDatas);
            // A PSV file that is gone leaves Datas null rather than an empty list, while the other
            // two kinds come back empty.
            Assert.Null(_console.DivideObtainData<PSVTestStruct>(psv, 10240).LeakTestDatas.Datas);
            Assert.Empty(_console.GetDataLoggerDatas(logger, 10240, 0).DataLoggerFileData);
        }
    }
}
