/*
 * Drives the legacy serial instrument wrappers against an InstrumentSimulator on a pty link and
 * checks the record, snapshot and telegram parsers on literal input. Each instance points
 * XDG_CONFIG_HOME at its own temporary folder and writes an en-US profile there. Dispose puts the
 * variable back and deletes that folder. Each job test builds its wrapper through Connect, which
 * identifies it with Update and closes the port again, then calls the wrapper or its console and
 * asserts on the results. Tests that need the program's folder and templates pass a private static
 * body to ProgramFolder.Run, and each such body makes and deletes its own profile folder.
 * SnapshotsJob holds the count, name, delete and delete-all sequence shared by four snapshot
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Selbera.Tests;
using SystemEx.Protocols.Cppi;
using torlaRia.Main;
using torlaRia.Main.Instrument;
using torlaRia.Main.Instrument.ApcInstrumentation;
using torlaRia.Main.Instrument.iPGCLogging;
using Xunit;
using iProfile = torlaRia.Main.Instrument.iProfile;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// The legacy serial instruments of 006 (iDPC, iDPCA, iPGC, iDPG, iAPC, iAPC2) on the simulator's pty, as the
    /// scan builds them, with the consoles' own code where it holds the job; and the record, snapshot and telegram
    /// rules their jobs rest on.
    /// </summary>
    public class LegacySerialTests : IDisposable
    {
        /// <summary>
        /// A new folder for each test instance; eight hex characters of a fresh Guid keep repeated
        /// or parallel runs apart. It holds both the profile, under config, and the pty links.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "legacy-serial-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Saved so Dispose can restore it. If the variable was unset this is null, and setting
        /// null again in Dispose removes it.
        /// </summary>
        private readonly string _configBefore = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public LegacySerialTests()
        {
            // xUnit builds a new instance for every test, so every test starts with its own folder
            // and an en-US profile.
            ProfileFolder(_dir);
        }

        /// <summary>The profile (culture en-US, as the program's first start writes it) in the folder dir, made here.</summary>
        private static string ProfileFolder(string dir)
        {
            // Set before the profile is written so that the write on the next line lands in this
            // folder's config.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "config"));
            // DpgExportBody writes its own culture over this value after calling here.
            iProfile.SetValue("Langs", "Culture", "en-US", GlobalParameters.ProfileFilePath);
            // Returns dir unchanged so a caller can build the path and the profile in one
            // expression.
            return dir;
        }

        public void Dispose()
        {
            // Restores the caller's value, then removes the folder recursively along with the
            // profile and any link paths left in it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configBefore);
            Directory.Delete(_dir, true);
        }

        /// <summary>The simulated instrument on a pty link of this test and the wrapper class on it, as the scan builds it.</summary>
        private static T Connect<T>(string dir, string family, out InstrumentSimulator simulator) where T : iInstrument
        {
            // One link path per family, so two Connect calls with the same family in one folder
            // would share a path.
            string link = Path.Combine(dir, "tty" + family);
            // Started before the wrapper is built so the port exists when the wrapper opens it.
            simulator = InstrumentSimulator.OnPty(link, family);
            // Activator looks for a (string, int, Parity, int, StopBits) constructor on T: 9600
            // baud, no parity, 8 data bits, two stop bits. A type without that constructor throws
            // MissingMethodException.
            T instrument = (T)Activator.CreateInstance(typeof(T), link, 9600, Parity.None, 8, StopBits.Two);
            // Update identifies the instrument. The assertion stops the test before any job runs
            // against an instrument that was not identified.
            Assert.True(instrument.Update());
            // The scan closes the port after identification; the console's first command opens it again.
            instrument.Close();
            // The caller owns both the instrument and the simulator and disposes both in its using
            // blocks.
            return instrument;
        }

        /// <summary>
        /// Collects the string cells of one column, starting at row 1 so the header in row 0 is
        /// skipped. A missing row or cell, or a cell that does not hold a string, makes this throw.
        /// </summary>
        private static List<string> Column(ISheet sheet, int column)
        {
            List<string> cells = new List<string>();
            // LastRowNum is a zero-based index of the last row, so the bound is inclusive.
            for (int r = 1; r <= sheet.LastRowNum; r++)
                cells.Add(sheet.GetRow(r).GetCell(column).StringCellValue);
            return cells;
        }

        /// <summary>The snapshot job on an instrument holding two: the list, one deleted (the second moves up), all deleted.</summary>
        private static void SnapshotsJob(Func<int> count, Func<int, string> name, Func<int, bool> delete, Func<bool> deleteAll, string second)
        {
            // The instrument must start with exactly two snapshots, and index 1 must be the one
            // named second.
            Assert.Equal(2, count());
            Assert.Equal(second, name(1));
            Assert.True(delete(0));
            // After index 0 is deleted, the second snapshot has to answer at index 0, which shows
            // the list closes up rather than leaving a gap.
            Assert.Equal(second, name(0));
            Assert.True(deleteAll());
            // After delete-all the count reads 0, not a failure.
            Assert.Equal(0, count());
        }

        // ---- rules ---------------------------------------------------------------------------------

        [Fact]
        public void SnapshotRecordsKeepColonsOfTheTimeAndRefuseWhatLacksEchoOrFields()
        {
            // One variable serves as the out target for every parse below.
            Snapshot snap;
            // The record is colon-separated, yet the time keeps its own colons, so the parser
            // cannot split on every colon. The "-----" field reads as Snapshot.OVERFLOW, and the
            // trailing \0 is accepted.
            Assert.True(Snapshot.TryParseDpc("255:F:SNAPSHOT:S:2026/11/02 10:15:30:ON:mA:-----:mA:P:1:kPa\0", out snap));
            Assert.Equal("2026/11/02 10:15:30", snap.Time);
            Assert.Equal("ON", snap.dc24V);
            Assert.Equal(Snapshot.OVERFLOW, snap.MeasureValue);
            Assert.Equal("kPa", snap.SourceUnit);

            // A record with another echo word is refused.
            Assert.False(Snapshot.TryParseDpc("255:F:TASKCOUNT:2", out snap));
            // A time without its clock part and a record one field short are both refused, which
            // shows the parser checks the field count.
            Assert.False(Snapshot.TryParseDpc("255:F:SNAPSHOT:S:2026/11/02:ON:mA:1:mA:P:1", out snap));

            // APC firmware 1.x: no 24 V field, the record followed by DONE.
            Assert.True(Snapshot.TryParseApcLPM("255:F:OSNAPFILE:S2:2026/11/02 09:45:10:LPM:-----:kPa:mA:4.000:mA\r\nDONE", out snap));
            // This record has no 24 V field, so measure and source unit sit one position earlier
            // than in the DPC layout, and the trailing DONE line is tolerated.
            Assert.Equal("LPM", snap.Measure);
            Assert.Equal("mA", snap.SourceUnit);
        }

        [Fact]
        public void TaskRecordReadsUncalibratedReadingsAsNaNAndAMalformedRecordAsNoTask()
        {
            // Task here is the instrument's record type. System.Threading.Tasks is not imported,
            // so the name does not clash.
            Task task;
            Assert.True(Task.TryParse("255:F:TASK:PT-102:Boiler:Plant:23.5:45:Operator:2026/11/03:65:1:Pressure:50331648:0:1000:5:2:kPa:"
                + "Current:4:4:20:5:3:mA:0:0.25:2:3:0,500,1000:1:0:0:0:0:1:0:00::::::\0", out task));
            Assert.Equal("PT-102", task.UUT_Identify);
            // The comma-separated field gives the three calibration points, and the assertion that
            // follows reads the middle one as 500.
            Assert.Equal(3, task.CalPointCount);
            Assert.Equal(500, task.CalPointList[1]);
            // The as-found run of this record is not calibrated, so its readings come back as NaN
            // and its pass flags as false, not as zeros that could pass for data.
            Assert.False(task.AsFoundCalibrated);
            Assert.True(double.IsNaN(task.AsFoundData[0, 0]));
            Assert.False(task.AsFoundFlag[0, 0]);

            // A word where a number belongs makes TryParse return false instead of throwing.
            Assert.False(Task.TryParse("255:F:TASK:PT-102:Boiler:Plant:warm", out task));
        }

        [Fact]
        public void TelegramsParseTheirPayloadAndRefuseBrokenShortOrRefusedFrames()
        {
            // Round trip: a frame built for address 255, command 110 and a three-byte block parses
            // back to the same block.
            byte[] frame = new CTelegram(255, 110, new byte[] { 1, 2, 3 }).ToBytes();
            Assert.Equal(new byte[] { 1, 2, 3 }, CDatagram.Parse(frame).Block);

            byte[] brokenEnd = (byte[])frame.Clone();
            // Zeroing the last byte breaks the frame's end, and Parse throws InvalidDataException
            // instead of returning a partial block.
            brokenEnd[brokenEnd.Length - 1] = 0;
            Assert.Throws<InvalidDataException>(() => CDatagram.Parse(brokenEnd));
            // A frame two bytes short throws the same exception.
            Assert.Throws<InvalidDataException>(() => CDatagram.Parse(frame.Take(frame.Length - 2).ToArray()));
            byte[] refused = (byte[])frame.Clone();
            // The byte just before the end of the header is set to 1, which the test name treats
            // as a refused frame; Parse rejects it too.
            refused[CTelegram.HeaderLength - 1] = 1;
            Assert.Throws<InvalidDataException>(() => CDatagram.Parse(refused));
        }

        [Fact]
        public void ShortTaskRecordOfTheApc2IsRefused()
        {
            // One byte under RecordLength is refused with an exception rather than read past its
            // end.
            Assert.Throws<InvalidDataException>(() => Task2.FromBytes(new byte[Task2.RecordLength - 1]));
        }

        // ---- jobs ------------------------------------------------------------------------------------

        [Fact]
        public void ScanTellsTheKindsApartByTheirVersion()
        {
            // Each family name the simulator takes is paired with the wrapper type the probe has
            // to report for it.
            foreach (var expected in new[] { Tuple.Create("dpc", typeof(iDPC)), Tuple.Create("dpca", typeof(iDPCA)),
                Tuple.Create("apc_legacy", typeof(iAPC)), Tuple.Create("apc2_legacy", typeof(iAPC2)) })
            {
                string link = Path.Combine(_dir, "tty" + expected.Item1);
                // Each pass gets its own link, and that simulator and probe are disposed before
                // the next pass.
                using (InstrumentSimulator.OnPty(link, expected.Item1))
                using (iInstrument probe = new iInstrument(link, 9600, Parity.None, 8, StopBits.Two))
                {
                    Type type;
                    // The probe returns the wrapper type it decided on through the out parameter.
                    Assert.True(probe.PingInstrument(3, out type));
                    Assert.Equal(expected.Item2, type);
                }
            }
        }

        [Fact]
        public void DpcTasksRefreshDeleteAndDeleteAll()
        {
            InstrumentSimulator simulator;
            using (iDPC dpc = Connect<iDPC>(_dir, "dpc", out simulator))
            using (simulator)
            {
                // The serial number was read during Update in Connect, so it is there before any
                // command is sent.
                Assert.Equal("DPC2026110001", dpc.SerialNumber);
                int count;
                Task task;
                // The DPC simulator holds four tasks. The && lets a single assertion cover both
                // the call and the count.
                Assert.True(dpc.GetTaskCount(out count) && count == 4);
                Assert.True(dpc.GetTask(0, out task));
                Assert.Equal("PT-101", task.UUT_Identify);
                Assert.True(task.AsFoundCalibrated);
                // Compared to three decimal places.
                Assert.Equal(4.02, task.AsFoundData[0, 0], 3);

                Assert.True(dpc.DeleteTask(0));
                // Deleting index 0 moves the second task up to index 0.
                Assert.True(dpc.GetTask(0, out task) && task.UUT_Identify == "PT-102");
                Assert.True(dpc.DeleteAllTasks());
                Assert.True(dpc.GetTaskCount(out count) && count == 0);
            }
        }

        /// <summary>The console's task Refresh shows the first task: input and output (a 4-20 mA app) with their ranges, the
        /// tolerance in % of span; the switch's dead bands picked by magnitude, the totalizer's max error 0 (no error).</summary>
        [Fact]
        public void DpcConsoleShowsATaskWithItsOutputRangeAndTolerance()
        {
            InstrumentSimulator simulator;
            using (iDPC dpc = Connect<iDPC>(_dir, "dpc", out simulator))
            using (simulator)
            using (DPCInstrument console = new DPCInstrument(dpc))
            {
                // Show creates the handle and controls, so Controls.Find and the list's selection
                // events work.
                console.Show();
                // The private click handler is called by name, with the console passed as the
                // sender.
                WindowHelpers.Call(console, "btnTaskRefresh_Click", console, EventArgs.Empty);
                Assert.Equal(new[] { "Pressure, (0 to 1000)kPa", "Current, (4 to 20)mA", "0.25%" },
                    new[] { "lblTaskInput", "lblTaskOutput", "lblTolerance" }.Select(n => console.Controls.Find(n, true).Single().Text));

                ListView tasks = (ListView)console.Controls.Find("lstTask", true).Single();
                // The first row is deselected before the third is selected, so the labels show
                // only the third task, whose dead bands come out as -3.00 and 1.00 kPa.
                tasks.Items[0].Selected = false;
                tasks.Items[2].Selected = true;
                Assert.Equal(new[] { "-3.00kPa", "1.00kPa", "-3.00kPa", "1.00kPa" }, new[] { "lblAsFoundSpanError", "lblAsFoundZeroError",
                    "lblAsLeftSpanError", "lblAsLeftZeroError" }.Select(n => console.Controls.Find(n, true).Single().Text));
                tasks.Items[2].Selected = false;
                // The fourth task reports a max error of 0, shown as 0.000L for both runs.
                tasks.Items[3].Selected = true;
                Assert.Equal(new[] { "0.000L", "0.000L" }, new[] { "lblAsFoundMaxError", "lblAsLeftMaxError" }.Select(n => console.Controls.Find(n, true).Single().Text));
            }
        }

        [Fact]
        public void DpcSnapshotsRefreshDeleteAndDeleteAll()
        {
            InstrumentSimulator simulator;
            using (iDPC dpc = Connect<iDPC>(_dir, "dpc", out simulator))
            using (simulator)
            {
                Snapshot snap;
                // The second DPC snapshot carries OVERFLOW in its source value, where the APC
                // snapshot below carries it in its measure value.
                Assert.True(dpc.GetSnapshot(1, out snap) && snap.SourceValue == Snapshot.OVERFLOW);
                // Each lambda asserts that the call succeeded before handing back its value. The
                // delete methods go in as method groups that match Func<int, bool> and Func<bool>.
                SnapshotsJob(() => { int c; Assert.True(dpc.GetSnapshotCount(out c)); return c; },
                    i => { Assert.True(dpc.GetSnapshot(i, out snap)); return snap.Name; }, dpc.DeleteSnapshot, dpc.DeleteAllSnapshots, "SNAP2");
            }
        }

        [Fact]
        public void DpcaTasksComeAsMemoryImagesThroughTelegrams()
        {
            InstrumentSimulator simulator;
            using (iDPCA dpca = Connect<iDPCA>(_dir, "dpca", out simulator))
            using (simulator)
            {
                int count;
                TaskCPPI_DPC2 task;
                Assert.True(dpca.GetTaskCount(out count) && count == 2);
                // DPCA tasks arrive as memory images, so the fields are read through TaskCalInfo
                // and TaskCalData instead of a text record.
                Assert.True(dpca.GetTask(0, out task));
                Assert.Equal("PT-101", task.TaskCalInfo.UUTID);
                Assert.True(task.TaskCalInfo.IsCalibratedAsFound);
                Assert.Equal(4.02f, task.TaskCalData.CalDataAsFound.UpProcessOutputPointList[0], 3);
                // Five points a way as nine dissymmetric ones: a limit per standard, the top once (full scale to 50 %, then 0.1 % of reading).
                List<float> limits = task.TaskCalData.CalDataAsFound.accuracyList(TaskCalPointMode.Dissymmetric, 9, 0.25f, 0.1f, 50, 1000);
                // The limits are rounded to four places so the float results can be compared with
                // the doubles listed. The top point appears once in the middle.
                Assert.Equal(new[] { 0.25, 0.25, 0.25, 0.075, 0.1, 0.075, 0.25, 0.25, 0.25 }, limits.Select(l => Math.Round(l, 4)));
                Assert.True(dpca.GetTask(1, out task));
                // The second task has been calibrated in neither direction.
                Assert.False(task.TaskCalInfo.IsCalibratedAsFound || task.TaskCalInfo.IsCalibratedAsLeft);
                // Index 5 is past the two tasks, and GetTask returns false rather than throwing.
                Assert.False(dpca.GetTask(5, out task));

                Assert.True(dpca.DeleteTask(0));
                Assert.True(dpca.GetTask(0, out task) && task.TaskCalInfo.UUTID == "PT-102");
                Assert.True(dpca.DeleteAllTasks());
                Assert.True(dpca.GetTaskCount(out count) && count == 0);
            }
        }

        [Fact]
        public void DpcaSnapshotsRefreshDeleteAndDeleteAll()
        {
            InstrumentSimulator simulator;
            using (iDPCA dpca = Connect<iDPCA>(_dir, "dpca", out simulator))
            using (simulator)
            {
                Snapshot snap;
                SnapshotsJob(() => { int c; Assert.True(dpca.GetSnapshotCount(out c)); return c; },
                    i => { Assert.True(dpca.GetSnapshot(i, out snap)); return snap.Name; }, dpca.DeleteSnapshot, dpca.DeleteAllSnapshots, "SNAP2");
            }
        }

        [Fact]
        public void PgcLoggingFilesReadDeleteAndFormat()
        {
            InstrumentSimulator simulator;
            using (iPGC pgc = Connect<iPGC>(_dir, "pgc", out simulator))
            using (simulator)
            {
                // The model string was read during identification in Connect.
                Assert.Equal("ConST273", pgc.Model);
                iPGCFile file = pgc.GetLoggingFile(0);
                Assert.Equal("LOG01", file.Name);
                Assert.Equal(3, file.Count);
                Assert.Equal(3, file.Items.Count);
                // The second item of the first file carries its own timestamp and source unit.
                Assert.Equal(new DateTime(2026, 11, 2, 9, 31, 0), file.Items[1].DataTime);
                Assert.Equal("mA", file.Items[1].SVUnit);

                Assert.True(pgc.DeleteLoggingFile(0));
                // After deletion, reading file 0 still succeeds but returns an empty file.
                Assert.Equal(0, pgc.GetLoggingFile(0).Count);
                Assert.True(pgc.FormatLoggingFile());
                // Format also empties the files that were not deleted one at a time.
                Assert.Equal(0, pgc.GetLoggingFile(1).Count);
            }
        }

        [Fact]
        public void DpgLiveReadingAndZero()
        {
            InstrumentSimulator simulator;
            using (iDPG dpg = Connect<iDPG>(_dir, "dpg", out simulator))
            using (simulator)
            {
                PressureStruct reading = dpg.GetPressureData();
                Assert.Equal("kPa", reading.PressureUnit);
                // The band leaves room for the live value to change between reads.
                Assert.InRange(reading.PressureValue, 495, 508);

                Assert.True(dpg.SetZeroFunction());
                // After zeroing, the reading sits within 2 kPa of zero, and resetting brings back
                // the first band.
                Assert.InRange(dpg.GetPressureData().PressureValue, -2, 2);
                Assert.True(dpg.ResetZeroFunction());
                Assert.InRange(dpg.GetPressureData().PressureValue, 495, 508);
            }
        }

        [Fact]
        public void DpgUnits()
        {
            InstrumentSimulator simulator;
            using (iDPG dpg = Connect<iDPG>(_dir, "dpg", out simulator))
            using (simulator)
            {
                Assert.Contains("bar", dpg.GetSupportUnitsWithCustome());
                Assert.True(dpg.SetCurrentUnit("bar"));
                PressureStruct reading = dpg.GetPressureData();
                Assert.Equal("bar", reading.PressureUnit);
                // 1 bar is 100 kPa, so this band is the kPa band divided by 100.
                Assert.InRange(reading.PressureValue, 4.95, 5.08);
            }
        }

        [Fact]
        public void DpgUserCalibrationSavesAZeroAndFullLineAndResets()
        {
            InstrumentSimulator simulator;
            using (iDPG dpg = Connect<iDPG>(_dir, "dpg", out simulator))
            using (simulator)
            {
                // The gauge takes points only after the calibration start (the password address 129).
                Assert.False(dpg.CalibrationSetValue(CalibrationPointMode.Z, 0));
                // Without this start the gauge refuses points, as the call before it shows. The
                // method name is spelled as it stands.
                Assert.True(dpg.CalibratioinStart());
                Assert.True(dpg.CalibrationSetValue(CalibrationPointMode.Z, 0));
                Assert.True(dpg.CalibrationSetValue(CalibrationPointMode.F, 1000));
                // End with true saves the zero and full-scale points, and GetCalDataState then
                // reports saved user calibration.
                Assert.True(dpg.CalibrationEnd(true));
                Assert.True(dpg.GetCalDataState());

                Assert.True(dpg.CalibrationReset());
                Assert.False(dpg.GetCalDataState());
                // After reset the single-point factor reads 1, meaning no correction.
                Assert.Equal(1f, dpg.GetSingleCalData().Factor);
            }
        }

        [Fact]
        public void DpgDataLoggingExportedIntoItsTemplate()
        {
            // Runs the named static body in the program's folder, where the culture templates are.
            // nameof keeps the name in step if the body is renamed.
            ProgramFolder.Run(typeof(LegacySerialTests), nameof(DpgExportBody));
        }

        /// <summary>In 006's folder, the language switched to zh-CHS: the data-logging console reads the gauge's records
        /// and exports them from that culture's iDPG\DataLogging.xls.</summary>
        private static void DpgExportBody()
        {
            // The body has no test instance of its own, so it makes a separate profile folder.
            string dir = ProfileFolder(Path.Combine(Path.GetTempPath(), "legacy-dpg-" + Guid.NewGuid().ToString("N").Substring(0, 8)));
            // Writes over the en-US value just set, so the export uses the zh-CHS template.
            iProfile.SetValue("Langs", "Culture", "zh-CHS", GlobalParameters.ProfileFilePath);
            iProfile.SetValue("Globalization", "DefaultDirectory", dir, GlobalParameters.ProfileFilePath);
            InstrumentSimulator simulator;
            using (iDPG dpg = Connect<iDPG>(dir, "dpg", out simulator))
            using (simulator)
            using (dpgInstrument console = new dpgInstrument(dpg))
            {
                console.Show();
                // Upload reads the gauge's records into the console. Export has nothing to write
                // without it.
                WindowHelpers.Call(console, "btnUpload_Click", null, EventArgs.Empty);
                string file = Path.Combine(dir, "dpg.xls");
                // Answer runs the click and answers the "Save" dialog by typing the path into its
                // file-name box.
                WindowHelpers.Answer(() => WindowHelpers.Call(console, "btnExport_Click", null, EventArgs.Empty), "Save",
                    (Action<Form>)(dialog => WindowHelpers.FileName(dialog).Text = file));
                ISheet sheet = WindowHelpers.Workbook(file).GetSheet("Certificate");
                Assert.Equal("DPG2026110001", sheet.GetRow(5).GetCell(2).StringCellValue);
                // Range(12, 6) covers rows 12 to 17, whose first column must number the six
                // records from 1 to 6.
                Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, Enumerable.Range(12, 6).Select(r => sheet.GetRow(r).GetCell(0).StringCellValue));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ApcSnapshotsRefreshDeleteAndDeleteAll()
        {
            InstrumentSimulator simulator;
            using (iAPC apc = Connect<iAPC>(_dir, "apc_legacy", out simulator))
            using (simulator)
            {
                Snapshot snap;
                // The second APC snapshot carries OVERFLOW in its measure value.
                Assert.True(apc.GetSnapshot(1, out snap) && snap.MeasureValue == Snapshot.OVERFLOW);
                SnapshotsJob(() => { int c; Assert.True(apc.GetSnapshotCount(out c)); return c; },
                    i => { Assert.True(apc.GetSnapshot(i, out snap)); return snap.Name; }, apc.DeleteSnapshot, apc.DeleteAllSnapshots, "S2");
            }
        }

        [Fact]
        public void ApcBpTasksGroupedByTypeAndExportedFromTheirTemplate()
        {
            ProgramFolder.Run(typeof(LegacySerialTests), nameof(ApcBpTasksBody));
        }

        /// <summary>In 006's folder: the console lists the 009 tasks by type, shows one and exports it from bpAPC\Digital.xls, then all of them.</summary>
        private static void ApcBpTasksBody()
        {
            string dir = ProfileFolder(Path.Combine(Path.GetTempPath(), "legacy-apc-" + Guid.NewGuid().ToString("N").Substring(0, 8)));
            InstrumentSimulator simulator;
            using (iAPC apc = Connect<iAPC>(dir, "apc_legacy", out simulator))
            using (simulator)
            using (apcInstrument console = new apcInstrument(apc))
            {
                console.Show();
                // Loads the tasks by calling the private method directly instead of through a
                // button.
                WindowHelpers.Call(console, "LoadTaskData");
                ListView tasks = WindowHelpers.Field<ListView>(console, "lstTask");
                Assert.Equal(new[] { "Digital", "Transmitters" }, tasks.Groups.Cast<ListViewGroup>().Select(g => g.Header));
                // The Digital group holds two tasks and comes first.
                Assert.Equal(2, tasks.Groups[0].Items.Count);

                tasks.Groups[0].Items[0].Selected = true;
                // DoEvents lets the selection event run, and that event fills the as-found list
                // with 10 rows.
                Application.DoEvents();
                Assert.Equal(10, WindowHelpers.Field<ListView>(console, "lstTaskDataAsFound").Items.Count);
                // The hPa conversion of the altimeter views: a listed unit by its factor, another unchanged.
                Assert.Equal(25.0, (double)WindowHelpers.Call(console, "PressureUnitConversionToHpa", "kPa", 2.5), 9);
                Assert.Equal(750.0, (double)WindowHelpers.Call(console, "PressureUnitConversionToHpa", "Torr", 750.0), 9);
                // An I/P converter task: its input set points under Set point, in the input unit.
                torlaRia.Main.Instrument.Tasking.iAPC.Tapc converter;
                // This converter record is parsed on the spot instead of read from the simulator,
                // to check the column header it produces.
                Assert.True(torlaRia.Main.Instrument.Tasking.iAPC.TIPConverter.TryParse("255:F:TASK:IP-1:G:0.25:20:100:kPa:1::4:20:mA::3:4,12,20:0", out converter));
                WindowHelpers.Call(console, "LoadTask", converter);
                // The set-point column takes the converter's input unit, mA.
                Assert.Equal("Set point(mA)", WindowHelpers.Field<ListView>(console, "lstTaskDataAsFound").Columns[1].Text);

                string file = Path.Combine(dir, "PG-101.xls");
                // The Tag of the first digital row is a BPTask, and it is exported directly into
                // the given path.
                WindowHelpers.Call(console, "ExportDigitalBarometerReport", file, (Selbera.Comm.Data.APC.BPTask)tasks.Groups[0].Items[0].Tag, false);
                using (FileStream stream = File.OpenRead(file))
                {
                    IWorkbook book = WorkbookFactory.Create(stream);
                    Assert.Equal("PG-101", book.GetSheet("UUT").GetRow(1).GetCell(1).StringCellValue);
                    // The five as-found set points run from 0 to 1000 in steps of 250.
                    Assert.Equal(new[] { "0", "250", "500", "750", "1000" }, Column(book.GetSheet("AsFoundData1"), 0));
                    Assert.Equal("1001", book.GetSheet("AsFoundData1").GetRow(5).GetCell(3).StringCellValue);
                }

                // Export All (Excel) into the folder picked: a file a task, named after its type and name.
                string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "apc-all-" + Guid.NewGuid().ToString("N"))).FullName;
                // The answers follow the order of the dialogs: OK, then the folder picker, then
                // OK.
                WindowHelpers.Answer(() => WindowHelpers.Call(console, "excelToolStripMenuItem_Click", null, EventArgs.Empty), "OK", WindowHelpers.PickFolder(folder), "OK");
                // One file per task, named type_name. The list is sorted so the check does not
                // depend on the order of writing. The transmitter file uses "Transmitter" even
                // though its group header reads "Transmitters".
                Assert.Equal(new[] { "Digital_PG-101.xls", "Digital_PG-102.xls", "Transmitter_PT-7.xls" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
                Directory.Delete(folder, true);
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Apc2TasksByTypeReadDeleteAndDeleteAll()
        {
            InstrumentSimulator simulator;
            using (iAPC2 apc2 = Connect<iAPC2>(_dir, "apc2_legacy", out simulator))
            using (simulator)
            {
                Assert.Equal(5, apc2.GetTaskCount());
                // Five tasks in all, one of them of type 0. Counts can be asked for all types or
                // for a single one.
                Assert.Equal(1, apc2.GetTaskCount(0));
                TaskHeader header;
                Assert.True(apc2.GetTaskHeader(0, 0, out header));

                Task2 gauge, pressureSwitch;
                // GetTask takes the type first and the index within that type second.
                Assert.True(apc2.GetTask(1, 0, out gauge));
                Assert.Equal("PG-201", gauge.TaskName);
                Assert.Equal(2, gauge.Cycles);
                // Item 1 of the list is the second point: standard 250, reading 251 going up and
                // 249 going down, two apart.
                ProcessCalibrationData point = gauge.GetAsFoundCalibrationData(gauge.CalibrationPointNum, 1)[1];
                Assert.Equal(250, point.StandardValueUp, 3);
                Assert.Equal(251, point.ReadingValueUp, 3);
                Assert.Equal(249, point.ReadingValueDown, 3);
                Assert.True(apc2.GetTask(4, 0, out pressureSwitch));
                // The first as-found switch value, compared to two places.
                Assert.Equal(500.5, pressureSwitch.AsFoundPressureSwitchCalData[0].SwitchValueI, 2);

                Assert.True(apc2.DeleteTask(2, 0));
                Assert.Equal(0, apc2.GetTaskCount(1));
                Assert.True(apc2.DeleteAllTasks());
                Assert.Equal(0, apc2.GetTaskCount());
            }
        }

        [Fact]
        public void Apc2SnapshotsRefreshDeleteAndDeleteAll()
        {
            InstrumentSimulator simulator;
            using (iAPC2 apc2 = Connect<iAPC2>(_dir, "apc2_legacy", out simulator))
            using (simulator)
            {
                Snapshot2 snap;
                Assert.True(apc2.GetSnapshot(1, out snap));
                // The second APC2 snapshot's source value is compared as a float to three places.
                Assert.Equal(8.008f, snap.SourceValue, 3);
                SnapshotsJob(() => { int c; Assert.True(apc2.GetSnapshotCount(out c)); return c; },
                    i => { Assert.True(apc2.GetSnapshot(i, out snap)); return snap.Name; }, apc2.DeleteSnapshot, apc2.DeleteAllSnapshots, "SNAP2");
            }
        }

        /// <summary>The gauge's and the digital gauge's controls show the max hysteresis of their two-way runs.</summary>
        [Fact]
        public void Apc2GaugeAndIndicatorShowTheirMaxHysteresis()
        {
            InstrumentSimulator simulator;
            using (iAPC2 apc2 = Connect<iAPC2>(_dir, "apc2_legacy", out simulator))
            using (simulator)
            using (ucGuage gauge = new ucGuage())
            using (ucIndicator indicator = new ucIndicator())
            {
                Task2 task;
                Assert.True(apc2.GetTask(1, 0, out task));
                // The gauge control gets the type 1 task, and the digital gauge control gets the
                // type 2 task next.
                gauge.LoadTask(task);
                Assert.True(apc2.GetTask(2, 0, out task));
                // The as-left run at 25.5 °C (the as-found one at 23.5 °C): the digital gauge keeps the as-left conditions its own.
                object asLeft = typeof(Task2).GetField("asLeft", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(task);
                asLeft.GetType().GetField("Temperature").SetValue(asLeft, 25.5);
                indicator.LoadTask(task);
                // The max hysteresis of the two-way runs: 2.00 on the gauge, 1.20 on the digital
                // gauge.
                Assert.Equal(new[] { "2.00", "1.20" }, new Control[] { gauge, indicator }.Select(c => c.Controls.Find("lblMaxHysteresisError", true).Single().Text));
                // The control's private string formats the as-left temperature with °C.
                Assert.Equal("25.5°C", WindowHelpers.Field<string>(indicator, "temperatureAsLeft"));
            }
        }

        [Fact]
        public void Apc2TaskShownAndExportedByItsControl()
        {
            ProgramFolder.Run(typeof(LegacySerialTests), nameof(Apc2ExportBody));
        }

        /// <summary>In 006's folder: the transmitter control shows a task and exports it from iAPC2\Transmitter.xls.</summary>
        private static void Apc2ExportBody()
        {
            string dir = ProfileFolder(Path.Combine(Path.GetTempPath(), "legacy-apc2-" + Guid.NewGuid().ToString("N").Substring(0, 8)));
            InstrumentSimulator simulator;
            using (iAPC2 apc2 = Connect<iAPC2>(dir, "apc2_legacy", out simulator))
            using (simulator)
            using (ucTransmitter control = new ucTransmitter())
            {
                Task2 task;
                // The task at type 3, index 0 is the transmitter task this control shows.
                Assert.True(apc2.GetTask(3, 0, out task));
                control.LoadTask(task);
                string file = Path.Combine(dir, "PT-301.xls");
                // Export takes the instrument as well as the task the control has already loaded.
                control.Export(apc2, file, false);
                using (FileStream stream = File.OpenRead(file))
                {
                    IWorkbook book = WorkbookFactory.Create(stream);
                    ISheet asFound = book.GetSheet("AsFoundData1");
                    // Set points in the pressure applied, ideal outputs in the transmitter's mA.
                    Assert.Equal(new[] { "0.00", "500.00", "1000.00" }, Column(asFound, 0).Take(3));
                    // The middle set point, 500 on a 0 to 1000 range, maps to 4 + 16 × 0.5 = 12
                    // mA.
                    Assert.Equal(12, double.Parse(asFound.GetRow(2).GetCell(3).StringCellValue), 3);
                    // The two-way runs' max hysteresis, as found and as left.
                    ISheet report = book.GetSheet("AsReport");
                    // Row 2 holds the max hysteresis, as found in column 2 and as left in column
                    // 3.
                    Assert.Equal(new[] { "0.032", "0.003" }, new[] { report.GetRow(2).GetCell(2).StringCellValue, report.GetRow(2).GetCell(3).StringCellValue });
                }
            }
            // The body's folder goes once the instrument, simulator and control have been
            // disposed.
            Directory.Delete(dir, true);
        }
    }
}
