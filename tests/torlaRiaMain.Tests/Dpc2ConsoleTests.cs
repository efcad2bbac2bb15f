using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.DPC2;
using Selbera.Tests;
using torlaRia.Main;
using torlaRia.Main.Instrument;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// The jobs of 006's DPC2 console (data logger, leak test, snapshot, PSV test, task) against the simulator, and
    /// the rules iDPC2 and the console apply to them.
    /// </summary>
    public class Dpc2ConsoleTests : IDisposable
    {
        private readonly CardConsole<DPC2Instrument> _dpc2 = new CardConsole<DPC2Instrument>("dpc2");

        private iDPC2 Instrument => (iDPC2)_dpc2.Instrument;

        private static void ClickTab(CardConsole<DPC2Instrument> console, string tab)
        {
            ((ToolStrip)console.Find<Control>("tabInstrument")).Items[tab].PerformClick();
        }

        private static IEnumerable<string> Tabs(CardConsole<DPC2Instrument> console)
        {
            return ((ToolStrip)console.Find<Control>("tabInstrument")).Items.Cast<ToolStripItem>().Select(t => t.Name);
        }

        /// <summary>A tab opened by a click, its Refresh, then its list once it holds count files.</summary>
        private static ListView Refresh(CardConsole<DPC2Instrument> console, string tab, string refresh, string list, int count)
        {
            ClickTab(console, tab);
            console.Call(refresh);
            WindowHelpers.Pump(() => console.Find<ListView>(list).Items.Count == count, 15000);
            return console.Find<ListView>(list);
        }

        /// <summary>The row selected alone, as a click selects it, then the data list once it shows rows.</summary>
        private static ListView Show(CardConsole<DPC2Instrument> console, string list, int row, string data)
        {
            console.Find<ListView>(list).SelectedItems.Clear();
            console.Find<ListView>(list).Items[row].Selected = true;
            WindowHelpers.Pump(() => console.Find<ListView>(data).Items.Count > 0, 15000);
            return console.Find<ListView>(data);
        }

        public void Dispose()
        {
            _dpc2.Dispose();
        }

        [Fact]
        public void DataLoggerFilesAreListedAUtf16FileShownWithItsChannelsAndDeleted()
        {
            ListView list = Refresh(_dpc2, "tabDataLogger", "RefreshLogger", "lstLoggingList", 2);
            Assert.Equal(new[] { "2", "Logger 2", "Li", "2026-12-02 09:30:00", "1s", "00:00:09", "10", "10" }, WindowHelpers.Texts(list.Items[1]));
            // A count above the headers the device gives (a file deleted after the count) ends with the two it gives.
            System.Threading.Tasks.Task<object> headers = System.Threading.Tasks.Task.Run(() => _dpc2.Call("ListDataLogerFileInfo", 3));
            Assert.True(headers.Wait(10000), "the header list did not end");
            Assert.Equal(2, ((List<DataLoggerFileInfo>)headers.Result).Count);

            // Export all with no file shown (outside the program's folder, refused like any Aspose export): each file's
            // headers are its own, and the data list is left without columns.
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "dpc2-" + Guid.NewGuid().ToString("N"))).FullName;
            WindowHelpers.Answer(() => _dpc2.Click("btnDataloggerExportAll_Click"), "OK", WindowHelpers.PickFolder(folder));
            Assert.Empty(_dpc2.Find<ListView>("lstLoggingData").Columns);
            Directory.Delete(folder);

            // Logger 2 is UTF-16 with tabs and decimal commas (DecimalSymbolIndex 44).
            ListView data = Show(_dpc2, "lstLoggingList", 1, "lstLoggingData");
            Assert.Equal(new[] { "Index", "Time", "P1(0-1000)kPa", "E1(4-20)mA" }, data.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            Assert.Equal(new[] { "2", "2026-12-02T09:30:01", "212.5", "5.6" }, WindowHelpers.Texts(data.Items[1]));

            DataLoggerFileInfo logger = (DataLoggerFileInfo)list.Items[0].Tag;
            Assert.True(Instrument.DeleteFileByGuid(logger.JsonLoggerInfo.Guid, DataManagerType.DataLoggerDataManager));
            Assert.Equal(1, Instrument.GetFileCount(DataManagerType.DataLogger));
            Assert.True(Instrument.DeleteAllFiles(DataManagerType.DataLoggerDataManager));
            Assert.Equal(0, Instrument.GetFileCount(DataManagerType.DataLogger));
            // A deleted file, still listed, selected: its data reads as no rows (fewer than its count), and the
            // list is usable again.
            list.SelectedItems.Clear();
            list.Items[0].Selected = true;
            Assert.False(list.Enabled);
            WindowHelpers.Pump(() => list.Enabled && !_dpc2.Find<Control>("loadLoggerData").Visible, 15000);

            // A run of 90000 s keeps its day: 25 hours.
            using (CardConsole<DPC2Instrument> day = new CardConsole<DPC2Instrument>("dpc2", "logger_samples=90001"))
                Assert.Equal("25:00:00", WindowHelpers.Texts(Refresh(day, "tabDataLogger", "RefreshLogger", "lstLoggingList", 2).Items[0])[5]);
        }

        /// <summary>Over Bluetooth (the BLED112 dongle, whose link greets the instrument first and carries 20 bytes a
        /// notification): the card's texts, the data logger's files, and a file deleted (the delete asks the error queue).</summary>
        [Fact]
        public void ADpc2OverBluetoothShowsItsIdentityListsItsLoggerFilesAndDeletesOne()
        {
            // In the program's folder, where the scan finds its Bluetooth library.
            ProgramFolder.Run(typeof(Dpc2ConsoleTests), nameof(OverBluetooth));
        }

        private static void OverBluetooth()
        {
            using (CardConsole<DPC2Instrument> ble = new CardConsole<DPC2Instrument>("dpc2", true))
            {
                Assert.Equal(new[] { "ConST326", "DPC2026120001", "DPC2 V1.2.0.0" }, new[] { ble.Instrument.Model, ble.Instrument.SerialNumber, ble.Instrument.Version.Text });
                ListView list = Refresh(ble, "tabDataLogger", "RefreshLogger", "lstLoggingList", 2);
                Assert.Equal("Logger 2", WindowHelpers.Texts(list.Items[1])[1]);
                Assert.True(((iDPC2)ble.Instrument).DeleteFileByGuid(((DataLoggerFileInfo)list.Items[0].Tag).JsonLoggerInfo.Guid, DataManagerType.DataLoggerDataManager));
            }
        }

        [Fact]
        public void LeakTestsAreListedOneShownWithItsSamplesAndDeleted()
        {
            ListView list = Refresh(_dpc2, "tabLeakTest", "RefreshWorkLeak", "lstLeakList", 2);
            ListView data = Show(_dpc2, "lstLeakList", 1, "lstLeakData");
            Assert.Equal(7, data.Items.Count);
            Assert.Equal("498.5", data.Items[1].SubItems[2].Text);

            // Here, outside the program's folder, the LeakDataLogger.xls template is missing: Export all writes nothing,
            // and shows no message that it did (Answer fails on a message it has no answer for).
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "dpc2-" + Guid.NewGuid().ToString("N"))).FullName;
            WindowHelpers.Answer(() => _dpc2.Click("btnLeaktestExportAll_Click"), "OK", WindowHelpers.PickFolder(folder));
            Assert.Empty(Directory.GetFiles(folder));
            Directory.Delete(folder);

            Assert.True(Instrument.DeleteFileByGuid(((LeakTestFileInfo)list.Items[0].Tag).Guid, DataManagerType.LeakageTestDataManager));
            Assert.Equal(1, Instrument.GetFileCount(DataManagerType.LEAKTEST));
            Assert.True(Instrument.DeleteAllFiles(DataManagerType.LeakageTestDataManager));
            Assert.Equal(0, Instrument.GetFileCount(DataManagerType.LEAKTEST));
        }

        [Fact]
        public void SnapshotsAreListedOneShownAsItsPictureAndDeleted()
        {
            ListView list = Refresh(_dpc2, "tabSnapShot", "RefreshSnapshot", "lstSnapList", 2);
            list.Items[0].Selected = true;
            WindowHelpers.Pump(() => _dpc2.Find<PictureBox>("picBoxSnap").Image != null, 15000);
            Assert.Equal(1, _dpc2.Find<PictureBox>("picBoxSnap").Image.Width);
            // A cleared selection loads nothing, so the list stays usable.
            WindowHelpers.Pump(() => list.Enabled, 15000);
            list.SelectedItems.Clear();
            Assert.True(list.Enabled);

            // Here, outside the program's folder, the Snapshot.xls template is missing: Export all (on its own thread)
            // writes nothing and says that it failed.
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "dpc2-" + Guid.NewGuid().ToString("N"))).FullName;
            string message = null;
            WindowHelpers.Answer(() =>
            {
                _dpc2.Click("btnExportAllSnap_Click");
                for (Stopwatch watch = Stopwatch.StartNew(); message == null && watch.ElapsedMilliseconds < 15000; Thread.Sleep(10))
                    Application.DoEvents();
            }, "OK", WindowHelpers.PickFolder(folder), "OK", (Action<Form>)(box => message = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box)));
            Assert.Equal("Export all failed", message);
            Assert.Empty(Directory.GetFiles(folder));
            Directory.Delete(folder);

            Assert.True(Instrument.DeleteFileByGuid(((SnapShotFileInfo)list.Items[0].Tag).Guid, DataManagerType.SnapShotDataManager));
            Assert.True(Instrument.DeleteAllFiles(DataManagerType.SnapShotDataManager));
            Assert.Equal(0, Instrument.GetFileCount(DataManagerType.SnapshotData));
        }

        [Fact]
        public void PsvTestsAreListedShownWithTheirSamplesAndDeleted()
        {
            ListView list = Refresh(_dpc2, "tabPSVTest", "RefreshPSVTestList", "lstPSVTestList", 1);
            ListView data = Show(_dpc2, "lstPSVTestList", 0, "lstPSVTestData");
            Assert.Equal(20, data.Items.Count);
            Assert.Equal("20", data.Items[1].SubItems[2].Text);

            Assert.True(Instrument.DeleteFileByGuid(((PSVTestFileInfo)list.Items[0].Tag).Guid, DataManagerType.PSVTestData));
            Assert.Equal(0, Instrument.GetFileCount(DataManagerType.PSVTestData));
            Assert.True(Instrument.DeleteAllFiles(DataManagerType.PSVTestData));
        }

        /// <summary>The task page with its folder tree read through the query (the first condition set).</summary>
        private TreeView LoadTaskFolders()
        {
            _dpc2.Window.TaskQueryCommon = new TaskQueryCommon(InstrumentCategorys.dicDPC2Instruments);
            _dpc2.Window.TaskQueryCommon.ConditionList[0] = "1";
            // The window opens on the data logger page with the task tab selected (the designer checks it before it
            // names its page), so the task page shows once another tab was clicked.
            ClickTab(_dpc2, "tabDataLogger");
            ClickTab(_dpc2, "tabTask");
            _dpc2.Call("RefreshTaskDirectory");
            TreeView tree = _dpc2.Find<TreeView>("tvTaskFolders");
            WindowHelpers.Pump(() => tree.Nodes.Count == 1 && tree.Enabled, 15000);
            return tree;
        }

        /// <summary>The task tab: the folder tree, a folder's tasks through the filter, a task's results, one
        /// result's points with their errors; then a task and all tasks are deleted.</summary>
        [Fact]
        public void TaskFoldersTasksAndAResultWithItsErrorsAreShownAndTasksDeleted()
        {
            TreeView tree = LoadTaskFolders();
            TreeNode lineA = tree.Nodes[0].Nodes[0];
            Assert.Equal(new[] { "Line A", "Line B" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Line A bench", lineA.Nodes[0].Text);

            tree.SelectedNode = lineA;
            WindowHelpers.Pump(() => _dpc2.Find<ListView>("lstTaskList").Items.Count == 1, 15000);
            ListView results = Show(_dpc2, "lstTaskList", 0, "lstTaskResultHeader");
            Assert.Equal(2, results.Items.Count);
            // The first result is shown as it is listed: Gauge 1 (0..1000 kPa) reads 1.0 kPa low at 0 kPa going up,
            // -0.10 % of span; the second, when selected, 0.2 kPa low at 500 kPa going up.
            ListView points = _dpc2.Find<ListView>("lstTaskDataResult");
            WindowHelpers.Pump(() => points.Items.Count == 6, 15000);
            Assert.Equal(new[] { "0.000", "0.000", "-1.000", "-0.10" }, WindowHelpers.Texts(points.Items[0]));
            Show(_dpc2, "lstTaskResultHeader", 1, "lstTaskDataResult");
            Assert.Equal(new[] { "500.000", "500.000", "499.800", "-0.02" }, WindowHelpers.Texts(points.Items[1]));
            // The first result selected and the selection cleared at once (a click beside the rows): the first is shown.
            results.SelectedItems.Clear();
            results.Items[0].Selected = true;
            results.SelectedItems.Clear();
            WindowHelpers.Pump(() => points.Items.Count == 6, 15000);
            Assert.Equal(new[] { "0.000", "0.000", "-1.000", "-0.10" }, WindowHelpers.Texts(points.Items[0]));

            // Here, outside the program's folder, the Task.xls template is missing: the export and Export all write
            // nothing, and show no message that they did (Answer fails on a message it has no answer for).
            results.Items[0].Checked = true;
            WindowHelpers.Answer(() => _dpc2.Click("btnExportTask_Click"), "Save", (Action<Form>)(dialog => WindowHelpers.FileName(dialog).Text = _dpc2.File("task.xls")));
            Assert.False(File.Exists(_dpc2.File("task.xls")));
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "dpc2-" + Guid.NewGuid().ToString("N"))).FullName;
            WindowHelpers.Answer(() => _dpc2.Click("btnTaskExportAll_Click"), "OK", WindowHelpers.PickFolder(folder));
            Assert.Empty(Directory.GetFiles(folder));
            Directory.Delete(folder);

            DITTaskHeader task = (DITTaskHeader)_dpc2.Find<ListView>("lstTaskList").Items[0].Tag;
            Assert.True(Instrument.DeleteTask(task.ID.ToString()));
            Assert.Equal(2, Instrument.GetAllTaskCount());
            Assert.True(Instrument.DeleteTaskAll());
            Assert.Equal(0, Instrument.GetAllTaskCount());
        }

        /// <summary>Delete all from the console with the folder tree reloaded and no folder selected.</summary>
        [Fact]
        public void AllTasksAreDeletedWithNoFolderSelected()
        {
            TreeView tree = LoadTaskFolders();
            Assert.Null(tree.SelectedNode);

            WindowHelpers.Answer(() => _dpc2.Click("btnDeleteAllTask_Click"), "Yes");
            Assert.Equal(0, Instrument.GetAllTaskCount());
            Assert.True(_dpc2.Find<ListView>("lstTaskList").Enabled);
        }

        /// <summary>The exports (in the program's folder, where the templates are): leak test, PSV test, snapshot and
        /// task fill their templates through NPOI; the data logger's goes through Aspose and ends in the licence
        /// refusal, which it passes on, writing nothing.</summary>
        [Fact]
        public void EachExportFillsItsTemplateAndTheDataLoggerExportIsRefusedItsLicence()
        {
            ProgramFolder.Run(typeof(Dpc2ConsoleTests), nameof(ExportsInTheProgramFolder));
        }

        private static void ExportsInTheProgramFolder()
        {
            using (CardConsole<DPC2Instrument> dpc2 = new CardConsole<DPC2Instrument>("dpc2", "more_tasks=1"))
            {
                iDPC2 instrument = (iDPC2)dpc2.Instrument;
                LeakTestFileInfo leak = instrument.GetLeakTestInfos(0, 2)[0];
                dpc2.Call("ExportLeakData", dpc2.File("leak.xls"), leak, instrument.GetLeakTestStruct(leak));
                IWorkbook book = WindowHelpers.Workbook(dpc2.File("leak.xls"));
                Assert.Equal("Leak 1", book.GetSheet("BaseInfo").GetRow(2).GetCell(3).StringCellValue);
                Assert.Equal("499.25", book.GetSheet("Certificate").GetRow(15).GetCell(2).StringCellValue);

                PSVTestFileInfo psv = instrument.GetPSVTestInfos(0, 1)[0];
                dpc2.Call("ExportPSVTestData", dpc2.File("psv.xls"), psv, instrument.GetPSVTestStruct(psv));
                Assert.Equal("300.0000kPa", WindowHelpers.Workbook(dpc2.File("psv.xls")).GetSheet("BaseInfo").GetRow(13).GetCell(3).StringCellValue);

                ListView snapshots = Refresh(dpc2, "tabSnapShot", "RefreshSnapshot", "lstSnapList", 2);
                snapshots.Items[1].Selected = true;
                WindowHelpers.Pump(() => dpc2.Find<PictureBox>("picBoxSnap").Image != null, 15000);
                dpc2.Call("ExportSnapData", dpc2.File("snapshot.xls"), (SnapShotFileInfo)snapshots.Items[1].Tag);
                Assert.Equal("Snapshot 2", WindowHelpers.Workbook(dpc2.File("snapshot.xls")).GetSheet("BaseInfo").GetRow(2).GetCell(3).StringCellValue);

                // Gauge 1's first result: the figures iDPC2.GetTaskCalculate takes from TErrorCalculation.
                DITTaskHeader gauge = instrument.GetAllTaskHeader(0, 3)[0];
                dpc2.Call("ExportTaskData", dpc2.File("task.xls"), gauge, instrument.GetTaskResultHeader(gauge.ID.ToString(), 0, 1));
                ISheet certificate = WindowHelpers.Workbook(dpc2.File("task.xls")).GetSheet("Certificate1");
                Assert.Equal(new[] { "-0.1000 %", "0.2000 %", "0.1000 %", "-0.0800 %" }, Enumerable.Range(11, 4).Select(r => certificate.GetRow(r).GetCell(4).StringCellValue));

                // The limit switch (trips 502-504 kPa, resets 494-496): the dead band and the repeatability under their
                // captions, the switch headings, and a row a cycle with that cycle's trip and reset; the totalizer
                // (K 10): the cycle headings, and the second repeat's error from its own input, 998 - 10 x 100.
                List<DITTaskHeader> tasks = instrument.GetAllTaskHeader(0, 5);
                dpc2.Call("ExportTaskData", dpc2.File("limit.xls"), tasks[3], instrument.GetTaskResultHeader(tasks[3].ID.ToString(), 0, 1));
                book = WindowHelpers.Workbook(dpc2.File("limit.xls"));
                certificate = book.GetSheet("Certificate1");
                Assert.Equal(new[] { "Deadband", "8.0000", "Repeatability", "0.2000 %" }, Enumerable.Range(12, 2).SelectMany(r => new[] { certificate.GetRow(r).GetCell(3).StringCellValue, certificate.GetRow(r).GetCell(4).StringCellValue }));
                ISheet calData = book.GetSheet("CalData");
                Assert.Equal(new[] { "Index", "Set point(kPa)", "Action point(kPa)", "Reset point(kPa)" }, Enumerable.Range(0, 4).Select(c => calData.GetRow(0).GetCell(c).StringCellValue));
                Assert.Equal(new[] { "502.000/494.000", "503.000/495.000", "504.000/496.000" }, new[] { 1, 41, 81 }.Select(r => calData.GetRow(r).GetCell(2).StringCellValue + "/" + calData.GetRow(r).GetCell(3).StringCellValue));
                dpc2.Call("ExportTaskData", dpc2.File("totalizer.xls"), tasks[4], instrument.GetTaskResultHeader(tasks[4].ID.ToString(), 0, 1));
                calData = WindowHelpers.Workbook(dpc2.File("totalizer.xls")).GetSheet("CalData");
                Assert.Equal(new[] { "GI cycle", "Input(L)", "Output(pulse)", "Error(pulse)" }, Enumerable.Range(0, 4).Select(c => calData.GetRow(0).GetCell(c).StringCellValue));
                Assert.Equal("-2.0000", calData.GetRow(41).GetCell(3).StringCellValue);

                DataLoggerFileInfo logger = instrument.GetDataLoggerInfos(0, 1)[0];
                Assert.ThrowsAny<Exception>(() => dpc2.Call("ExportDataLogger", dpc2.File("logger.xlsx"), logger, instrument.GetDataLoggerStruct(logger)));
                Assert.False(File.Exists(dpc2.File("logger.xlsx")));
            }
        }


        [Fact]
        public void TheConsoleOffersTheTabsItsModelHas()
        {
            Assert.Equal(new[] { "tabTask", "tabDataLogger", "tabLeakTest", "tabPSVTest", "tabSnapShot" }, Tabs(_dpc2));
            using (CardConsole<DPC2Instrument> ddt = new CardConsole<DPC2Instrument>("ddt"))
                Assert.Equal(new[] { "tabDataLogger", "tabSnapShot" }, Tabs(ddt));
            using (CardConsole<DPC2Instrument> e = new CardConsole<DPC2Instrument>("dpc2", "model_id=1"))
                Assert.Equal(new[] { "tabDataLogger", "tabSnapShot" }, Tabs(e));
            using (CardConsole<DPC2Instrument> fc = new CardConsole<DPC2Instrument>("dpc2", "model_id=2"))
                Assert.Equal(new[] { "tabDataLogger", "tabLeakTest", "tabPSVTest", "tabSnapShot" }, Tabs(fc));
        }

        /// <summary>Over 100000 records the data list is virtual and the pager turns its pages: row i of page p is
        /// record (p - 1) * 100000 + i, rows past the last record are blank.</summary>
        [Fact]
        public void ThePagerTurnsTheVirtualLoggerListByAHundredThousandRecords()
        {
            ClickTab(_dpc2, "tabDataLogger");
            DataLoggerStruct records = new DataLoggerStruct { DataLoggerFileData = new List<DataLoggerFileData>() };
            for (int i = 0; i < 100005; i++)
                records.DataLoggerFileData.Add(new DataLoggerFileData { ChannelTime = "t" + i, ChnnelDatas = new List<double> { i } });
            typeof(DPC2Instrument).GetField("LoggerDatafileData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_dpc2.Window, records);
            ListView data = _dpc2.Find<ListView>("lstLoggingData");
            data.VirtualMode = true;
            data.VirtualListSize = 100000;
            PagerControl pager = _dpc2.Find<PagerControl>("pagerControl1");
            pager.TotalRows = 100005;
            pager.Visible = true;

            Button next = (Button)pager.Controls["btnNext"];
            next.PerformClick();
            next.PerformClick();
            Assert.Equal(2, pager.Page);
            Assert.Equal(new[] { "100001", "t100000", "100000.000" }, WindowHelpers.Texts(data.Items[0]));
            Assert.Equal(new[] { "", "", "", "" }, WindowHelpers.Texts(data.Items[5]).Take(4));
            ((Button)pager.Controls["btnPre"]).PerformClick();
            Assert.Equal(1, pager.Page);
            Assert.Equal("1", data.Items[0].Text);
        }

        /// <summary>The filter dialog's choice (types, newest count) as the console applies it to a folder's tasks.</summary>
        [Fact]
        public void TheTaskFilterKeepsTheCheckedTypesAndTheNewestTasks()
        {
            List<DITTaskHeader> tasks = Instrument.GetAllTaskHeader(0, 3);
            TaskQueryCommon filter = new TaskQueryCommon(InstrumentCategorys.dicDPC2Instruments);
            _dpc2.Window.TaskQueryCommon = filter;
            Func<string, object> control = name => typeof(TaskQueryCommon).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(filter);
            CheckedListBox types = (CheckedListBox)control("clbInstrumentList");
            Action ok = () => typeof(TaskQueryCommon).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(filter, new object[] { null, EventArgs.Empty });
            Func<IEnumerable<string>> query = () => ((List<DITTaskHeader>)_dpc2.Call("GetQueryTaskHeader", tasks)).Select(t => t.Name);

            for (int i = 0; i < types.Items.Count; i++)
                types.SetItemChecked(i, i == 1);
            ok();
            Assert.Equal("2", filter.ConditionList[0]);
            Assert.Empty(query());

            types.SetItemChecked(0, true);
            ((CheckBox)control("cbLatest")).Checked = true;
            ((NumericUpDown)control("nudRecentTask")).Value = 1;
            ok();
            Assert.Equal("1,2", filter.ConditionList[0]);
            Assert.Equal(new[] { tasks.OrderByDescending(t => t.CreateTime).First().Name }, query());
        }

        /// <summary>A switch's figures as iDPC2 gives them: the set point error of the reset readings' mean, the
        /// repeatability of their spread and the dead band against its limits (which readings are the reset ones
        /// follows the action type); a totalizer's largest K-factor error.</summary>
        [Fact]
        public void SwitchFiguresFollowTheActionTypeAndTotalizersReportTheLargestKFactorError()
        {
            DIUnit kPa = new DIUnit { Id = 1133, Name = "kPa" };
            DIPressureSwitch pressureSwitch = new DIPressureSwitch
            {
                InputRange = new DITRange { LRV = 0, URV = 1000, Unit = kPa, Decimals = 2 },
                TError = new DITError(ErrorDivideType.Value, ErrorCalType.Output, new[]
                {
                    new DISegmentError(ErrorType.RELATIVETOSPAN, new DISegmentInfo(0, 0, 1000, 0, kPa), new DISpanErrorTolerance(1.0, 1, new DIUnit { Name = "%" }))
                }),
                DeadbandMin = 5,
                DeadbandMax = 10,
            };
            DITResultContactPointList readings = new DITResultContactPointList { ResultPoints = new List<DITResultContactPoint>() };
            foreach (double[] reading in new[] { new[] { 1.0, 497 }, new[] { 1.0, 499 }, new[] { 0.0, 510 }, new[] { 0.0, 514 } })
                readings.ResultPoints.Add(new DITResultContactPoint { SwStatus = (DISwitchStatus)(int)reading[0], ActionValue = reading[1], ActionValueDecimal = 2 });

            TaskCalculate low = Instrument.GetTaskCalculate(pressureSwitch, 500, SwitchSetActionType.Low, readings);
            Assert.Equal(1.2, low.SetpointError, 6);
            Assert.Equal(0.4, low.RepeatError, 6);
            Assert.Equal(14, low.Deadband, 6);
            Assert.Equal(4, low.DeadbandError, 6);
            TaskCalculate high = Instrument.GetTaskCalculate(pressureSwitch, 500, SwitchSetActionType.High, readings);
            Assert.Equal(-0.2, high.SetpointError, 6);
            Assert.Equal(0.2, high.RepeatError, 6);

            DITResultProcessPointList counted = new DITResultProcessPointList { ResultPoints = new List<DITResultProcessPoint>() };
            counted.ResultPoints.Add(new DITResultProcessPoint { InputValue = 50, OutputValue = 510 });
            counted.ResultPoints.Add(new DITResultProcessPoint { InputValue = 100, OutputValue = 985 });
            Assert.Equal(-15, Instrument.CalculateMaxError_VolumeTotalizers(10, 1000, counted).SetpointError, 6);
        }

        [Fact]
        public void AFileGoneFromTheDeviceReadsAsEmptyDataAndCannotBeDeletedAgain()
        {
            Instrument.DeviceInstance.Policy.RequestTimeOut = 300;
            LeakTestFileInfo leak = Instrument.GetLeakTestInfos(0, 1)[0];
            SnapShotFileInfo snapshot = Instrument.GetSnapShotInfos(0, 1)[0];
            Assert.True(Instrument.DeleteAllFiles(DataManagerType.LeakageTestDataManager));
            Assert.True(Instrument.DeleteAllFiles(DataManagerType.SnapShotDataManager));

            Assert.Empty(_dpc2.Window.DivideObtainData<LeakTestStruct>(leak, 1024).LeakTestDatas);
            Assert.Null(_dpc2.Window.DivideObtainData<SnapShotStruct>(snapshot, 1024).SnapShotImage);
            Assert.Null(Instrument.GetLeakTestStruct(leak).LeakTestDatas);
            Assert.False(Instrument.DeleteFileByGuid(leak.Guid, DataManagerType.LeakageTestDataManager));
        }
    }
}
