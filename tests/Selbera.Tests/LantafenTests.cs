/*
 * Runs the LANTAFEN client against a Python instrument simulator that each test starts for itself,
 * since xUnit builds a new instance of the class for every Fact. The constructor reserves a second
 * loopback port for the CPPI boards, starts the simulator with fixed identity options and that
 * port, then connects LANTAFENBase to the simulator's TCP port. Dispose closes the client and then
 * stops the process. Tests that need live channels call ConfigureAndScan first. Two tests only
 * round-trip result records through the client's protobuf serializer. Each test sends values
 * through one call and asserts that another call reads the same values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.LANTAFEN;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.LANTAFEN;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The LANTAFEN jobs through LANTAFENBase(IPAddress, port) and its CPPI boards against the instrument simulator.
    /// </summary>
    public class LantafenTests : IDisposable
    {
        /// <summary>
        /// Stopped in Dispose, and also stopped early by
        /// SavesDaqFileListsItAndReadsApplicationFileData, so for that test
        /// InstrumentSimulator.Dispose runs a second time when this class is disposed.
        /// </summary>
        private readonly InstrumentSimulator _simulator;
        private readonly LANTAFENBase _lantafen;
        /// <summary>
        /// Port for the CPPI side, used directly by the junction box and electric board test rather
        /// than through _lantafen.
        /// </summary>
        private readonly int _cppiPort;

        public LantafenTests()
        {
            // Reserved before the simulator starts because it is passed in as the cppi_port
            // option. FreePort stops its listener before returning, so the port is only known to
            // be free at that moment.
            _cppiPort = InstrumentSimulator.FreePort();
            _simulator = new InstrumentSimulator("lantafen", "serial=LTF0042", "model=LANTAFEN-8A", "version=LANTAFEN V1.05",
                "cppi_port=" + _cppiPort);
            // The simulator constructor has already waited for its READY line and parsed Port from
            // it, so the client connects to a port that is listening.
            _lantafen = new LANTAFENBase(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            // The client is closed before the process is killed, so its connection is torn down
            // while the peer still exists.
            _lantafen.Close();
            _simulator.Dispose();
        }

        /// <summary>A TC and a voltage channel in the front module, scanned.</summary>
        private void ConfigureAndScan()
        {
            // Two channels of different function types; their names are the keys that the scan
            // list and the readings use.
            List<DIFunctionChannelConfig> configs = new List<DIFunctionChannelConfig>()
            {
                new DIFunctionTCChannelConfig() { Name = "CH1-01", Enabled = true },
                new DIFunctionVoltageChannelConfig() { Name = "CH1-02", Enabled = true },
            };
            Assert.True(_lantafen.SetChannelConfig(ModuleIndex.InFront, configs).IsCorrect);
            // One scan entry per configured channel, built from the same names so the scan and the
            // configuration match.
            List<DIScanInfo> scan = configs.Select(c => new DIScanInfo() { ChannelName = c.Name, NPLC = NPLCType.Fast }).ToList();
            Assert.True(_lantafen.StartScanChannels(scan).IsCorrect);
        }

        [Fact]
        public void ConnectAndIdentify()
        {
            Assert.True(_lantafen.IsExist());
            // The name, serial and version asserted here are the option values passed to the
            // simulator in the constructor.
            Assert.Equal("LANTAFEN-8A", _lantafen.GetName());
            Assert.Equal("LTF0042", _lantafen.GetSN());
            Assert.Equal("LANTAFEN V1.05", _lantafen.GetVersion().Result);
        }

        [Fact]
        public void ChannelConfigurationPerFunctionIsReadBack()
        {
            List<DIFunctionChannelConfig> configs = new List<DIFunctionChannelConfig>()
            {
                new DIFunctionTCChannelConfig() { Name = "CH2-01", CjcType = 2, CJCFixedValue = 23.5f },
                new DIFunctionRTDChannelConfig() { Name = "CH2-02", Wire = 4, CompensateInterval = 10 },
                new DIFunctionThermistorChannelConfig() { Name = "CH2-03", Wire = 2 },
                new DIFunctionVoltageChannelConfig() { Name = "CH2-04", HighImpedance = true },
                new DIFunctionCurrentChannelConfig() { Name = "CH2-05", Label = "loop" },
                new DIFunctionResistanceChannelConfig() { Name = "CH2-06", Wire = 3, IsPosNegCurrent = true },
                new DIFunctionSwitchChannelConfig() { Name = "CH2-07", SwitchCategory = 1 },
                new DIFunctionTransmitterConfig() { Name = "CH2-08", TransmitterName = "PT-01" },
            };

            // Written with the ModuleIndex value and read back on the next line with the same
            // index cast to byte.
            Assert.True(_lantafen.SetChannelConfig(ModuleIndex.InSide, configs).IsCorrect);
            iResponse<List<DIFunctionChannelConfig>> read = _lantafen.GetChannelConfig((byte)ModuleIndex.InSide);

            Assert.True(read.IsCorrect);
            // Comparing runtime types checks that every function's config subclass comes back as
            // that same subclass, in the order it was sent.
            Assert.Equal(configs.Select(c => c.GetType()), read.Result.Select(c => c.GetType()));
            Assert.Equal(configs.Select(c => c.Name), read.Result.Select(c => c.Name));
            Assert.Equal(2, ((DIFunctionTCChannelConfig)read.Result[0]).CjcType);
            Assert.Equal(23.5f, ((DIFunctionTCChannelConfig)read.Result[0]).CJCFixedValue);
            Assert.Equal(10, ((DIFunctionRTDChannelConfig)read.Result[1]).CompensateInterval);
            Assert.Equal(2, ((DIFunctionThermistorChannelConfig)read.Result[2]).Wire);
            Assert.True(((DIFunctionVoltageChannelConfig)read.Result[3]).HighImpedance);
            Assert.Equal("loop", read.Result[4].Label);
            Assert.True(((DIFunctionResistanceChannelConfig)read.Result[5]).IsPosNegCurrent);
            Assert.Equal(1, ((DIFunctionSwitchChannelConfig)read.Result[6]).SwitchCategory);
            Assert.Equal("PT-01", ((DIFunctionTransmitterConfig)read.Result[7]).TransmitterName);
            // A module that was given no configuration reads back as an empty list, not as a
            // failed response.
            Assert.Empty(_lantafen.GetChannelConfig((byte)ModuleIndex.OutSideFirst).Result);
        }

        [Fact]
        public void ScansReadsJsonAndProtobufReadingsAndPauses()
        {
            ConfigureAndScan();
            // Polls for up to 5 s until the first channel holds 5 values. On timeout the last
            // response is returned, and the assertions below then fail on it.
            iResponse<List<DIReading>> json = InstrumentSimulator.WaitFor(() => _lantafen.GetMeasureValues(5), r => r.IsCorrect && r.Result[0].Values.Count == 5);
            Assert.Equal(new[] { "CH1-01", "CH1-02" }, json.Result.Select(r => r.ChannelName));
            DITemperatureReading tc = Assert.IsType<DITemperatureReading>(json.Result[0]);
            Assert.Equal(1001, tc.TempUnit);
            Assert.InRange(tc.TempValues.Last(), 19.0, 21.0);
            Assert.Equal(5, tc.DateTimeTicks.Count);
            Assert.Equal(1240, json.Result[1].Unit);
            Assert.InRange(json.Result[1].Values.Last(), 0.99, 1.01);

            // The protobuf path with count 3 gives 3 values per channel, and the temperature
            // reading fills both Values and TempValues.
            iResponse<List<DIReading>> pb = _lantafen.GetAllMeasureValuePBData(3);
            Assert.True(pb.IsCorrect);
            Assert.IsType<DITemperatureReading>(pb.Result[0]);
            Assert.Equal(3, pb.Result[0].Values.Count);
            Assert.Equal(3, ((DITemperatureReading)pb.Result[0]).TempValues.Count);
            Assert.Equal("CH1-02", pb.Result[1].ChannelName);
            // The text scan data begins with the first channel's name followed by a comma.
            Assert.StartsWith("CH1-01,", _lantafen.GetScanData().Result);

            Assert.True(_lantafen.StartDAQScan().IsCorrect);
            Assert.Equal(DAQScanState.Scanning, _lantafen.GetDAQScanState().Result);
            // Once paused, two reads 60 ms apart must give identical values and the same first
            // tick time, which shows that readings are frozen.
            Assert.True(_lantafen.PauseDAQScan().IsCorrect);
            Assert.Equal(DAQScanState.PauseScan, _lantafen.GetDAQScanState().Result);
            DIReading before = _lantafen.GetMeasureValue(1).Result;
            Thread.Sleep(60);
            DIReading after = _lantafen.GetMeasureValue(1).Result;
            Assert.Equal(before.Values, after.Values);
            Assert.Equal(before.DateTimeTicks[0].TickTime, after.DateTimeTicks[0].TickTime);
        }

        [Fact]
        public void SavesDaqFileListsItAndReadsApplicationFileData()
        {
            ConfigureAndScan();
            // A DAQ run of 100 sweeps; the saved CSV below has 101 lines, a header plus sweeps 1
            // to 100, with the last line starting "100,".
            Assert.True(_lantafen.SetDAQScanConfig(new DAQScanConfig(100, NPLCType.Fast)).IsCorrect);
            Assert.True(_lantafen.StartDAQScan().IsCorrect);
            // WaitFor gives up after 5 s, and Assert.Equal then fails on whatever state was read
            // last.
            Assert.Equal(DAQScanState.FinishScan, InstrumentSimulator.WaitFor(() => _lantafen.GetDAQScanState().Result, s => s == DAQScanState.FinishScan));

            Assert.Equal(1, _lantafen.GetDAQFilesCount().Result);
            // Single also asserts that exactly one file entry is returned.
            FileResultItem item = _lantafen.GetDAQFilesInfo(0, 1).Result.Single();
            // A unique name keeps this test's file apart from any other file in the temp folder.
            string path = Path.Combine(Path.GetTempPath(), "lantafen-" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                Assert.True(_lantafen.SaveDAQFile(item, path).IsCorrect);
                string[] lines = File.ReadAllLines(path);
                // The size on disk must equal the Length the instrument reported, and that Length
                // must exceed 2048 bytes.
                Assert.Equal((long)item.Length, new FileInfo(path).Length);
                Assert.True(item.Length > 2048);
                Assert.Equal("Sweep,Time,CH1-01,CH1-02", lines[0]);
                Assert.Equal(101, lines.Length);
                Assert.StartsWith("100,", lines[100]);
            }
            finally
            {
                File.Delete(path);
            }
            // Deleting the record by its full name makes the DAQ file count drop back to 0.
            Assert.True(_lantafen.DeleteDQARecord(new List<string>() { item.FileFullName }).IsCorrect);
            Assert.Equal(0, _lantafen.GetDAQFilesCount().Result);

            Assert.Equal(1, _lantafen.GetApplicationFilesCount(ApplicationTypes.SpaceTemperatureFieldTest).Result);
            FileResultItem etf = _lantafen.GetFilesInfo_ETF(1, 1).Result.Single();
            // The generic call deserializes the stored record as PBDataSaveModel_ETF; the fields
            // asserted below are values the simulator serves for its one ETF file.
            PBDataSaveModel_ETF data = _lantafen.GetApplicationPBData<PBDataSaveModel_ETF>(etf.FileFullName, ApplicationTypes.SpaceTemperatureFieldTest).Result.Single();
            Assert.Equal("QA", data.Operator);
            Assert.Equal("Oven 1", data.TestName);
            Assert.Equal(60, data.ReadCount);
            Assert.Equal(120.25, data.TemperatureAverage);

            // With the instrument gone, a search of its files gives the failed response.
            _simulator.Dispose();
            // The client is still open but its peer is gone, so the search returns a response with
            // IsCorrect false instead of throwing.
            Assert.False(_lantafen.GetApplicationFileInfo(new ApplicationDataSearchCondition() { IsSearchAll = true }, ApplicationTypes.SpaceTemperatureFieldTest).IsCorrect);
        }

        [Fact]
        public void SensorLibraryAddsSearchesAndProtects()
        {
            Guid pt100 = Guid.NewGuid();
            RTDSensor rtd = new RTDSensor(pt100, "PT100 bath", new DateTime(2026, 6, 1), 365, "RTD-7", "", 100.0, "base", -0.01, 0.01);
            NTCSensor ntc = new NTCSensor(Guid.NewGuid(), "NTC air", 1281, 1001, -40, 120, new DateTime(2026, 5, 1), 180, "NTC-3", "", 10000, 25, 3950);
            Assert.True(_lantafen.SensorInfoAdd(SensorType.RTDSensor, rtd).IsCorrect);
            Assert.True(_lantafen.SensorInfoAdd(SensorType.NTCSensor, ntc).IsCorrect);

            SearchCondition condition = new SearchCondition() { SearchAll = false, SensorString = "bath" };
            condition.Types.Add(SensorType.RTDSensor);
            SensorHeaderInfo header = _lantafen.GetSensorHeaders(condition).Result.Single();
            Assert.Equal(pt100, header.Id);
            Assert.Equal("PT100 bath", header.Name);
            Assert.Equal("RTD-7", header.SN);
            // The header reports the sensor's electrical function as the byte value of
            // DIElectricalFunctionType.RTD.
            Assert.Equal((byte)DIElectricalFunctionType.RTD, header.ElectricalFunctionType);
            Assert.Equal(new DateTime(2026, 6, 1), header.CalibrateDate);
            Assert.Equal(2, _lantafen.GetSensorHeaders(new SearchCondition() { SearchAll = true }).Result.Count);

            // Protection is turned on and then off, and read back after each change, so both
            // states are checked.
            Assert.True(_lantafen.SetSensorPasswordProtect(OpenCloseState.Open).IsCorrect);
            Assert.Equal(OpenCloseState.Open, _lantafen.GetPassWordProtectIsOpenBySensor().Result);
            Assert.True(_lantafen.SetSensorPasswordProtect(OpenCloseState.Close).IsCorrect);
            Assert.Equal(OpenCloseState.Close, _lantafen.GetPassWordProtectIsOpenBySensor().Result);
        }

        [Fact]
        public void CalibrationKeepsCjcAndClearZeroData()
        {
            // The parsed channel reads back with ModeID 3 and IsEmbeddedBox false.
            CalChannelMode channel = default(CalChannelMode).Parse(3, false);
            Assert.True(_lantafen.SetCJCCalibrationData(channel, false, 0.25, new DateTime(2026, 12, 1)).IsCorrect);
            CJCCalibrationData cjc = _lantafen.GetCJCCalibrationData(channel, false).Result;
            Assert.Equal(3, cjc.CurrentChannel.ModeID);
            Assert.False(cjc.IsEmbeddedBox);
            // Data written without naming a role reads back with RoleType.F.
            Assert.Equal(RoleType.F, cjc.DataType);
            Assert.True(cjc.IsEffective);
            Assert.Equal(0.25, cjc.OffSet);
            Assert.Equal(new DateTime(2026, 12, 1), cjc.CalibrationDateTime);
            // Reading the same channel with the flag set to true gives a record that is not
            // effective, so CJC data is stored separately for each value of that flag.
            Assert.False(_lantafen.GetCJCCalibrationData(channel, true).Result.IsEffective);
            // Deleting the CJC data of all roles clears it.
            Assert.True(_lantafen.DeleteCalibrationData(CalScanFunction.Cjc, RoleType.All).IsCorrect);
            Assert.False(_lantafen.GetCJCCalibrationData(channel, false).Result.IsEffective);

            Assert.True(_lantafen.SetClearZeroData(CalScanFunction.V, CalScanRange.V_1, 0.0012, "1240", new DateTime(2026, 12, 2)).IsCorrect);
            ClearZeroData zero = _lantafen.GetClearZeroData(CalScanFunction.V, CalScanRange.V_1).Result;
            Assert.Equal(0.0012, zero.ClearZeroValue);
            Assert.Equal(VoltageUnit.V, zero.CurrentUnit);
            Assert.Equal(new DateTime(2026, 12, 2), zero.ClearZeroDateTime);
            // Clearing the channel's zero data leaves no zero record.
            Assert.True(_lantafen.ClearClearZeroCalibrationData(CalScanFunction.V, CalScanRange.V_1).IsCorrect);
            // After the clear, the read still succeeds but returns a zero value instead of
            // failing.
            Assert.Equal(0.0, _lantafen.GetClearZeroData(CalScanFunction.V, CalScanRange.V_1).Result.ClearZeroValue);
        }

        [Fact]
        public void CalibrationValuesKeepTheirPointUnderADecimalCommaCulture()
        {
            // 0.25 must neither go out as the two fields 0 and 25 nor be read back as 25.
            using (new MachineCulture("de-DE"))
            {
                // Both the set and the get run inside the de-DE scope, so formatting the outgoing
                // value and parsing the reply are both done under a culture that uses a decimal
                // comma.
                CalChannelMode channel = default(CalChannelMode).Parse(3, false);
                Assert.True(_lantafen.SetCJCCalibrationData(channel, false, 0.25, new DateTime(2026, 12, 1)).IsCorrect);
                Assert.Equal(0.25, _lantafen.GetCJCCalibrationData(channel, false).Result.OffSet);
                Assert.True(_lantafen.SetClearZeroData(CalScanFunction.V, CalScanRange.V_1, 0.0012, "1240", new DateTime(2026, 12, 2)).IsCorrect);
                Assert.Equal(0.0012, _lantafen.GetClearZeroData(CalScanFunction.V, CalScanRange.V_1).Result.ClearZeroValue);
            }
        }

        /// <summary>A result record written as the library stores it (protobuf, Base64) and read back as GetApplicationPBData reads it.</summary>
        private T RoundTrip<T>(T record)
        {
            string text;
            // The record goes out as protobuf bytes encoded as Base64 text; protobuf-net then
            // decodes it back to the same type.
            _lantafen.ObjectToProtobufBase64String(record, out text);
            return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(Convert.FromBase64String(text)));
        }

        [Fact]
        public void SpaceTemperatureFieldResultKeepsZeroReadingsAndAnUnsavedSignal()
        {
            // A false flag and zero readings are default values that protobuf can leave out of the
            // stream, so loading has to restore them as false and 0.0 rather than as whatever the
            // class sets by default.
            PBDataSaveModel_ETF record = new PBDataSaveModel_ETF() { SaveOriginalSingal = false };
            record.Data.Add(0, new PBData_ETF());
            record.Data[0].TemperatureTestData.Add("1", new ReadingData_ETF(0.0, 0.0, 0.0));

            PBDataSaveModel_ETF loaded = RoundTrip(record);

            Assert.False(loaded.SaveOriginalSingal);
            ReadingData_ETF reading = loaded.Data[0].TemperatureTestData["1"];
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { reading.PV, reading.SensorTrimmedValue, reading.CJC });
        }

        [Fact]
        public void SensorTestExportsToleranceInKelvinAndEmptySetpointsAfterLoading()
        {
            // A factory, so that each of the four data lists gets its own PBData holding zero
            // cells.
            Func<PBData> empty = () => new PBData() { Data = new DataCellPB[0] };
            PBDataSaveModel_SE record = new PBDataSaveModel_SE()
            {
                SaveType = ApplicationTypes.RTD, SystemTEMPUnitName = "K", SetPointCount = 1, ReadingCount = 1,
                SetPointsValue = new List<double>() { 0.01 }, IsRoot2TestEnable = new List<bool>() { true },
                DataRef = new List<PBData>() { empty() }, DataTest = new List<PBData>() { empty() },
                DataRefRoot = new List<PBData>() { empty() }, DataTestRoot = new List<PBData>() { empty() },
                IsWithTolerance = true, ErrorTemp = new List<TestError>() { new TestError() { IndicationError = 0.05 } },
            };
            PBDataSaveModel_SE loaded = RoundTrip(record);

            // With K as the system unit, the 0.01 set point is exported as 0.01 + 273.15 = 273.16,
            // and the tolerance column under ∆t(K) shows the 0.05 indication error.
            Assert.EndsWith("∆t(K)\n273.16\t0.05\n", loaded.GetCsvFromPB());
            loaded.SaveType = ApplicationTypes.SPRT;
            // As an SPRT record the same data exports UUT(Ω) columns with empty cells, because
            // every data list holds no cells.
            Assert.EndsWith("UUT(Ω)\t\n273.16\t\t\n273.16(√2mA)\t\t\n", loaded.GetCsvFromPB());
        }

        [Fact]
        public void SystemSettingsDateTimeAndSerialNumber()
        {
            DateTime target = new DateTime(2027, 3, 4, 5, 6, 7);
            Assert.True(_lantafen.SetDateTime(target).IsCorrect);
            // Allows up to 3 s between setting the clock and reading it back.
            Assert.InRange(_lantafen.GetSystemDateTime().Result, target, target.AddSeconds(3));

            Assert.True(_lantafen.SetSerialNumber("LTF0099").IsCorrect);
            Assert.Equal("LTF0099", _lantafen.GetSerialNumber().Result);
        }

        [Fact]
        public void UnitIdsAreReadBackAsTheUnitsTheyWereSentFor()
        {
            foreach (Unit sent in new Unit[] { VoltageUnit.V, VoltageUnit.mV, CurrentUnit.mA, ResistanceUnit.kOhm })
            {
                Unit read;
                // For each unit, its id from GetUnitID must map back to an equal unit through
                // GetUnitByID.
                Assert.True(_lantafen.GetUnitByID(LANTAFENBase.GetUnitID(sent), out read));
                Assert.Equal(sent, read);
            }
        }

        [Fact]
        public void UsbLocationIsThePortOfTheInstrumentsVidAndPid()
        {
            string list = Path.GetTempFileName();
            string previous = Environment.GetEnvironmentVariable("SELBERA_USB_DEVICES");
            try
            {
                // The line pairs the simulator's loopback address and port with a location, so the
                // client can link this instrument to "usb-2.3".
                File.WriteAllText(list, "2e19 011e usb-2.3 127.0.0.1:" + _simulator.Port + " LANTAFEN\n");
                Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", list);
                Assert.Equal(new List<string>() { "usb-2.3" }, _lantafen.GetUSB_Location().Result);
            }
            finally
            {
                // Restores the previous value of the environment variable, even if it was unset,
                // so that later tests see the same environment.
                Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", previous);
                File.Delete(list);
            }
        }

        [Fact]
        public void JunctionBoxSwitchesTheChannelTheElectricBoardMeasures()
        {
            // Both boards connect to the CPPI port directly, apart from the main client
            // connection.
            LANTAFEN_Box3 box = new LANTAFEN_Box3(_simulator.Address, _cppiPort);
            LANTAFEN_ElectricBoard board = new LANTAFEN_ElectricBoard(_simulator.Address, _cppiPort);
            try
            {
                Assert.True(box.IsExist());
                Assert.Equal("LANTAFEN-M3 V1.02", box.GetFirmwareVersion().Result);
                Assert.Equal("EB V2.03", board.GetFirmwareVersion().Result);
                Assert.True(board.IsExist());

                // The board reports module times 100 plus channel, for example (2, 7) gives 2·100
                // + 7 = 207 and (1, 3) gives 103.
                Assert.True(box.SwitchChannel(2, 7).IsCorrect);
                Assert.Equal(207, board.GetMeasurementData().Result.ScanChannelNumber);
                Assert.True(box.SwitchChannel(1, 3).IsCorrect);
                Assert.Equal(103, board.GetMeasurementData().Result.ScanChannelNumber);
            }
            finally
            {
                // Both are closed even when an assertion above fails.
                box.Close();
                board.Close();
            }
        }

        [Fact]
        public void RejectedCommandGivesTheDeviceErrorCode()
        {
            // Sent with no channels configured or scanned, so the instrument refuses it. The
            // response carries the device's code, and the scan state stays at PrepareScan.
            iResponse response = _lantafen.StartDAQScan();

            Assert.False(response.IsCorrect);
            Assert.Equal("-221", response.ErrorCode.Code);
            Assert.Equal(DAQScanState.PrepareScan, _lantafen.GetDAQScanState().Result);
        }
    }
}
