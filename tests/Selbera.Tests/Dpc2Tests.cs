/*
 * Runs DPC2Device and DDTDevice over socket clients against instrument simulators. It covers the
 * device probe, the stored data-logger, leak-test, PSV-test and snapshot records with their
 * images, deletion, and task folders, tasks and results. Each test gets a new dpc2 simulator and
 * device, and Dispose closes the device before the simulator. List calls take a start index and a
 * count, and the infos they return are passed back to the matching Get...Datas call to read
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Devices.DPC2;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The DPC2 console's jobs through DPC2Device / DDTDevice on the client that iDPC2(ICommClient) is handed, against
    /// the instrument simulator (families dpc2 and ddt).
    /// </summary>
    public class Dpc2Tests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly DPC2Device _dpc2;

        public Dpc2Tests()
        {
            _simulator = new InstrumentSimulator("dpc2", "serial=DPC2X0007");
            _dpc2 = new DPC2Device(Client(_simulator));
        }

        public void Dispose()
        {
            _dpc2.Close();
            _simulator.Dispose();
        }

        /// <summary>
        /// Each device gets its own socket client to the given simulator's address and port.
        /// </summary>
        private static ICommClient Client(InstrumentSimulator simulator)
        {
            return CommClient.Create(new SocketCommSettings(simulator.Address, simulator.Port, true));
        }

        [Fact]
        public void TheProbeTellsADpc2FromADdt()
        {
            Assert.True(_dpc2.IsExist());
            Assert.Equal("ConST326", _dpc2.GetDevType().Result);
            Assert.Equal("DPC2X0007", _dpc2.GetSN());
            Assert.Equal(1, _dpc2.GetiVersion().Result.MajorVersion);
            Assert.Equal(DeviceModel.UnKnown, _dpc2.GetDeviceModel().Result);

            using (InstrumentSimulator ddtSimulator = new InstrumentSimulator("ddt"))
            {
                // A DPC2Device probe against the ddt simulator reports no device, so IsExist tells
                // the families apart. The ddt is then read through DDTDevice.
                DPC2Device probe = new DPC2Device(Client(ddtSimulator));
                Assert.False(probe.IsExist());
                probe.Close();
                DDTDevice ddt = new DDTDevice(Client(ddtSimulator));
                Assert.Equal("DDT026120001", ddt.GetSN());
                Assert.Equal(2, ddt.GetFileCount(DataManagerType.DataLogger).Result);
                Assert.Equal(0, ddt.GetFileCount(DataManagerType.LeakData).Result);
                ddt.Close();
            }
        }

        [Fact]
        public void DataLoggerFilesAreListedReadBackAndDeleted()
        {
            Assert.Equal(2, _dpc2.GetFileCount(DataManagerType.DataLoggerDataManager).Result);
            List<DataLoggerFileInfo> files = _dpc2.GetDataLoggerInfos(0, 2).Result;
            // Each info carries its metadata in JsonLoggerInfo, and the first file lists two
            // channels, matching the P1 and E1 columns read below.
            Assert.Equal(new[] { "Logger 1", "Logger 2" }, files.Select(f => f.JsonLoggerInfo.Name));
            Assert.Equal(2, files[0].Channels.Count);

            // Logger 1 is UTF-8 with ',' between columns, Logger 2 UTF-16 with tabs and decimal commas.
            foreach (DataLoggerFileInfo file in files)
            {
                // GetDataLoggerDatas takes the listed info and must turn both encodings and
                // separators into the same headers and rows.
                DataLoggerStruct data = _dpc2.GetDataLoggerDatas(file);
                Assert.Equal(new[] { "Time", "P1", "E1" }, data.DataLoggerHeader.Select(h => h.HeaderText));
                Assert.Equal("(0-1000)", data.DataLoggerHeader[1].HeaderRange);
                Assert.Equal("kPa", data.DataLoggerHeader[1].HeaderUnit);
                Assert.Equal("mA", data.DataLoggerHeader[2].HeaderUnit);
                Assert.Equal(10, data.DataLoggerFileData.Count);
                Assert.Equal(file.JsonLoggerInfo.StartTime, data.DataLoggerFileData[0].ChannelTime);
                // Row 5 of file n (0-based) holds P1 = 100·(n+1) + 12.5·5 and E1 = 4 + 1.6·5. That
                // gives 162.5 and 12.0 for the first file, and 262.5 and 12.0 for the second.
                Assert.Equal(new[] { 100.0 * (files.IndexOf(file) + 1) + 12.5 * 5, 4.0 + 1.6 * 5 }, data.DataLoggerFileData[5].ChnnelDatas);
            }

            Assert.True(_dpc2.DeleteFile(DataManagerType.DataLogger, files[0].JsonLoggerInfo.Guid).IsCorrect);
            Assert.Equal(new[] { "Logger 2" }, _dpc2.GetDataLoggerInfos(0, 2).Result.Select(f => f.JsonLoggerInfo.Name));
            Assert.True(_dpc2.DeleteAllFile(DataManagerType.DATALOGGER).IsCorrect);
            Assert.Equal(0, _dpc2.GetFileCount(DataManagerType.DataLoggerData).Result);
        }

        [Fact]
        public void LeakTestPsvTestAndSnapshotRecordsReadBackWithTheirImages()
        {
            LeakTestFileInfo leak = _dpc2.GetLeakTestInfos(0, 2).Result[1];
            LeakTestStruct leakData = _dpc2.GetLeakTestDatas(leak);
            Assert.Equal(new[] { "Time", "Pressure (kPa)", "Temperature (C)" }, leakData.LeakTestHeader.LeakHeaders);
            // The row count matches the record's ActualCount text, and the last row's pressure
            // matches EndP parsed invariantly.
            Assert.Equal(int.Parse(leak.ActualCount), leakData.LeakTestDatas.Count);
            Assert.Equal(double.Parse(leak.EndP, System.Globalization.CultureInfo.InvariantCulture), leakData.LeakTestDatas.Last().ChnnelDatas[0]);
            Image leakImage = _dpc2.GetDataManagerImage(DataManagerType.LEAKTEST, leak.Guid);
            // The stored images are 1 pixel in the checked dimension, enough to show an Image
            // object comes back.
            Assert.Equal(1, leakImage.Width);

            PSVTestFileInfo psv = _dpc2.GetPSVTestInfos(0, 1).Result.Single();
            PSVTestStruct psvData = _dpc2.GetPSVTestDatas(psv);
            // MaxP is stored as text and must equal the largest first-channel value formatted with
            // three decimals in the invariant culture.
            Assert.Equal(psv.MaxP, psvData.PSVTestDatas.Max(d => d.ChnnelDatas[0]).ToString("F3", System.Globalization.CultureInfo.InvariantCulture));

            List<SnapShotFileInfo> snapshots = _dpc2.GetSnapShotInfos(0, 2).Result;
            Assert.Equal(2, snapshots.Count);
            // This snapshot has no primary data, yet its image is still returned.
            Assert.Equal(0, _dpc2.GetFileDataLength(DataManagerType.SnapshotData, FileType.Primary, snapshots[0].Guid).Result);
            Assert.Equal(1, _dpc2.GetDataManagerImage(DataManagerType.SNAPSHOT, snapshots[0].Guid).Height);
            Assert.True(_dpc2.DeleteFile(DataManagerType.SnapShotDataManager, snapshots[0].Guid).IsCorrect);
            Assert.Equal(1, _dpc2.GetFileCount(DataManagerType.SnapshotData).Result);
        }

        [Fact]
        public void AReadOfAFileTheDeviceDoesNotHoldFails()
        {
            _dpc2.Policy.RequestTimeOut = 300;
            LeakTestFileInfo gone = _dpc2.GetLeakTestInfos(0, 1).Result[0];
            Assert.True(_dpc2.DeleteFile(DataManagerType.LeakData, gone.Guid).IsCorrect);

            // Reading the contents of a deleted record throws IOException, and deleting it again
            // gives a failed response with code -256.
            Assert.Throws<IOException>(() => _dpc2.GetLeakTestDatas(gone));
            iResponse deleteAgain = _dpc2.DeleteFile(DataManagerType.LeakData, gone.Guid);
            Assert.False(deleteAgain.IsCorrect);
            Assert.Equal("-256", deleteAgain.ErrorCode.Code);
        }

        /// <summary>The task tab: folders, the tasks of a folder, a task's result with its points (their error figures
        /// are checked as the console applies them, in torlaRiaMain.Tests); then the task is deleted.</summary>
        [Fact]
        public void TaskFoldersTasksAndResultsAreReadAndDeleted()
        {
            int folderCount = _dpc2.GetFoldersCount().Result;
            List<DITGroup> folders = _dpc2.GetFolderList(0, folderCount, string.Empty).Result;
            Assert.Equal(new[] { "Line A", "Line B", "Line A bench" }, folders.Select(f => f.Name));
            // Folders come back as a flat list, and nesting shows only through ParentGroupID, here
            // the third folder under the first.
            Assert.Equal(folders[0].ID, folders[2].ParentGroupID);

            // The query maps key 5 to the folder ID as text, and GetQueryTaskCount counts the
            // tasks matching it.
            Dictionary<int, string> inLineA = new Dictionary<int, string> { { 5, folders[0].ID.ToString() } };
            Assert.Equal(1, _dpc2.GetQueryTaskCount(inLineA).Result);
            DITTaskHeader task = _dpc2.GetTaskHeaderOfFolder(folders[0].ID.ToString(), 0, 1).Result.Single();
            Assert.Equal("Gauge 1", task.Name);
            Assert.Equal(InstrumentCategory.PressureDialGauge, task.Category);

            DIInstrument instrument = _dpc2.GetTaskInstrument(task.ID.ToString()).Result;
            // The task's instrument comes back as the dial-gauge subtype with an input span of
            // 1000.
            Assert.IsType<DIPressureDialGauge>(instrument);
            Assert.Equal(1000.0, instrument.InputRange.Span);
            int resultCount = _dpc2.GetTaskResultCount(task.ID.ToString()).Result;
            Assert.Equal(2, resultCount);
            DITRsultInfoHeader header = _dpc2.GetTaskResultHeader(task.ID.ToString(), 0, resultCount).Result[0];
            // A result is fetched by the ID from its header, and its process point list holds six
            // points.
            DITResultInfo result = _dpc2.GetTaskResult(header.ID.ToString()).Result;
            DITResultProcessPointList points = result.ResultData.ProcessPointList;
            Assert.Equal(6, points.ResultPoints.Count);

            Assert.True(_dpc2.DeleteTask(task.ID.ToString()).IsCorrect);
            Assert.Equal(0, _dpc2.GetQueryTaskCount(inLineA).Result);
            // After the delete, the folder query finds no task and one result remains across all
            // tasks. A second delete of the same ID fails.
            Assert.Equal(1, _dpc2.GetAllTaskResultCount().Result);
            Assert.False(_dpc2.DeleteTask(task.ID.ToString()).IsCorrect);
        }
    }
}
