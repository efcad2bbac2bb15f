/*
 * Exercises APC2Device against an InstrumentSimulator started in the "apc2" role, and in one test
 * an APC2_ControlBoard on a second port that the simulator also serves. xUnit builds a new
 * instance of the class for every test, so the constructor gives each test a fresh simulator, a
 * free board port and a device connected to it. Dispose closes the device and then stops the
 * simulator. Many tests set a value, read it back through the device's getters and compare.
 * WaitStable polls the all-data reading for the tests that need a settled pressure. The
 * liquid-device and control-board tests open their own connection to the same simulator and close
 * it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2.BREAther;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Domain.Mechanics;
using Xunit;
using BoardControlMode = Selbera.Comm.Devices.APC2.Data.PressureControlMode;
using DataType = Selbera.Comm.Devices.APC2.Data.DataType;

namespace Selbera.Tests
{
    /// <summary>
    /// The APC2 jobs through APC2Device(IPAddress, port), and its control board through
    /// APC2_ControlBoard(IPAddress, port), against the instrument simulator.
    /// </summary>
    public class Apc2Tests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly APC2Device _apc2;
        private readonly int _boardPort;

        public Apc2Tests()
        {
            // The board port is chosen before the simulator starts because it is passed in as the
            // board_port argument; ControlBoardReadsControlDataOverCppi later connects to this
            // same port on loopback.
            _boardPort = InstrumentSimulator.FreePort();
            // The serial, model and version arguments are the values that ConnectAndIdentify
            // expects to read back.
            _simulator = new InstrumentSimulator("apc2", "serial=APC2X0042", "model=APC2-2000", "version=APC2 V1.02", "board_port=" + _boardPort);
            _apc2 = new APC2Device(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            // Teardown runs in the reverse order of creation: the device is closed first, then the
            // simulator it is connected to.
            _apc2.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void ConnectAndIdentify()
        {
            Assert.True(_apc2.IsExist());
            Assert.Equal("APC2-2000", _apc2.GetName());
            Assert.Equal("APC2X0042", _apc2.GetSN());
            // GetVersion wraps the reply in a response, and Result must equal the simulator's
            // version argument exactly.
            Assert.Equal("APC2 V1.02", _apc2.GetVersion().Result);
            // The secondary type is read from its own entry, not from the model (nor the primary type).
            Assert.True(_apc2.SetPrimaryDevType("APC2INT").IsCorrect);
            Assert.True(_apc2.SetSecondaryDevType("3WIRE").IsCorrect);
            // The value that was set is read back with a leading dash, so "3WIRE" comes back as
            // "-3WIRE".
            Assert.Equal("-3WIRE", _apc2.GetSecondaryDevType().Result);
        }

        [Fact]
        public void ControlsToTheTargetReadsAllControllerDataThenVents()
        {
            // The target and the rate are set while the device is still measuring, so both are in
            // place when the mode switches to CONTROL.
            Assert.True(_apc2.SetTargetPressureValue(100.0).IsCorrect);
            Assert.True(_apc2.SetPressureControlRate(5.0).IsCorrect);
            Assert.Equal(5.0, _apc2.GetPressureControlRate().Result.Value);
            Assert.True(_apc2.SetPressureControlMode(DevicePressureControlMode.CONTROL).IsCorrect);
            Assert.Equal(DevicePressureControlMode.CONTROL, _apc2.GetPressureControlMode().Result);

            // WaitStable returns only a stable reading, so the asserts below see the settled
            // pressure, expected within 1 kPa of the 100 target.
            PressureControllerData_AllData data = WaitStable();
            Assert.Equal(Selbera.Comm.Data.Common.PressureControlMode.Control, data.ControlMode);
            Assert.Equal(PressureUnit.kPa, data.CurrentPressure.Unit);
            Assert.InRange(data.CurrentPressure.Value, 99.0, 101.0);
            Assert.Equal(100.0, data.TargetPressure.Value);
            Assert.Equal("mA", data.ElectricalUnit);
            // The test sets no electrical value; the reading must report 12.0 in mA.
            Assert.Equal(12.0, data.ElectricalValue);

            Assert.True(_apc2.SetPressureControlMode(DevicePressureControlMode.VENT).IsCorrect);
            // Venting reuses WaitStable, so the settled pressure is expected within 1 kPa of zero.
            data = WaitStable();
            Assert.Equal(Selbera.Comm.Data.Common.PressureControlMode.Vent, data.ControlMode);
            Assert.InRange(data.CurrentPressure.Value, -1.0, 1.0);
        }

        [Fact]
        public void AnUnknownControlModeIsRefusedWithoutAnExchange()
        {
            // UnKnown is refused before anything is sent: Content holds no exchange, and the mode
            // read afterwards is still MEASURE, the mode the simulator starts in.
            iResponse response = _apc2.SetPressureControlMode(DevicePressureControlMode.UnKnown);
            Assert.False(response.IsCorrect);
            Assert.Equal(Selbera.Comm.Commander.iErrorCode.Fault4000, response.ErrorCode);
            Assert.Empty(response.Content);
            Assert.Equal(DevicePressureControlMode.MEASURE, _apc2.GetPressureControlMode().Result);
        }

        private PressureControllerData_AllData WaitStable()
        {
            // The condition is met by a failed read as well as by a stable one, and the two
            // asserts after the call tell these cases apart.
            iResponse<PressureControllerData_AllData> data = InstrumentSimulator.WaitFor(() => _apc2.GetPressureControllerData_AllData(),
                d => !d.IsCorrect || d.Result.StableState == PressureStableState.Stabled);
            Assert.True(data.IsCorrect);
            Assert.Equal(PressureStableState.Stabled, data.Result.StableState);
            return data.Result;
        }

        [Fact]
        public void ReadsTheRangeOfAModuleInItsUnit()
        {
            // Before any unit change, the low-pressure module reports its range as -100 to 200 in
            // kPa.
            iResponse<PressureRange> range = _apc2.GetControlPressureModelRange(PressureModel.InterLowPressure);
            Assert.True(range.IsCorrect);
            Assert.Equal(PressureUnit.kPa, range.Result.Unit);
            Assert.Equal(-100.0, range.Result.LowerValue);
            Assert.Equal(200.0, range.Result.UpperValue);

            // Changing only this module to bar rescales its range: the 200 kPa upper limit reads
            // back as 2.0 bar (200 / 100).
            Assert.True(_apc2.SetPressureModelUnit(PressureModel.InterLowPressure, PressureUnit.bar).IsCorrect);
            Assert.Equal(PressureUnit.bar, _apc2.GetPressureModelUnit(PressureModel.InterLowPressure).Result);
            range = _apc2.GetControlPressureModelRange(PressureModel.InterLowPressure);
            Assert.Equal(PressureUnit.bar, range.Result.Unit);
            Assert.Equal(2.0, range.Result.UpperValue);
            // The other modules keep their own unit.
            Assert.Equal(PressureUnit.kPa, _apc2.GetPressureModelUnit(PressureModel.InterHighPressure).Result);
        }

        [Fact]
        public void SetsElectricMeasureAndSourceFunctionTargetAndRamp()
        {
            Assert.True(_apc2.SetElectricMeasureFunction(ElectricMeasureFunction.VOL, 0).IsCorrect);
            Assert.Equal(ElectricMeasureFunction.VOL, _apc2.GetElectricMeasureFunction().Result);

            Assert.True(_apc2.SetElectricSourceFunction(ElectricSourceFunction.V, 0).IsCorrect);
            Assert.Equal(ElectricSourceFunction.V, _apc2.GetElectricSourceFunction().Result);
            Assert.True(_apc2.SetElectricSourceTarget(7.5).IsCorrect);
            // The target comes back as a PhysicalQuantity whose unit name is V, matching the V
            // source function set just above.
            Selbera.Domain.PhysicalQuantity target = _apc2.GetElectricSourceTarget().Result;
            Assert.Equal(7.5, target.Value);
            Assert.Equal("V", target.Unit.Name);

            // Each ramp field gets a different value, so a swapped field in the reply would show
            // up in the comparison below.
            ElectricSourceRampConfig ramp = new ElectricSourceRampConfig() { Down = 1, Up = 9, UnitID = 1240, RiseTime = 20, FallTime = 15, WaitAt0 = 3, WaitAt100 = 4, Repeats = 2 };
            Assert.True(_apc2.SetElectricSourceRampConfig(ramp).IsCorrect);
            ElectricSourceRampConfig read = _apc2.GetElectricSourceRampConfig().Result;
            // The expected array boxes Down and Up as double and the other six fields as int, so
            // the field types must match as well as the values.
            Assert.Equal(new object[] { 1.0, 9.0, 1240, 20, 15, 3, 4, 2 },
                new object[] { read.Down, read.Up, read.UnitID, read.RiseTime, read.FallTime, read.WaitAt0, read.WaitAt100, read.Repeats });
            Assert.True(_apc2.SetElectricSourceRampState(ElectricSourceRampState.Running).IsCorrect);
            Assert.Equal(ElectricSourceRampState.Running, _apc2.GetElectricSourceRampState().Result);
        }

        [Fact]
        public void ReadsFoldersResultsInstrumentsAndDeletesAsTheConsoleDoes()
        {
            Assert.Equal(3, _apc2.GetFoldersCount().Result);
            List<DITGroup> folders = _apc2.GetFolderList(0, 10, null).Result;
            // The folders are expected in this order, and the second folder's creation time is
            // compared exactly.
            Assert.Equal(new[] { "Line A", "Line B", "Workshop" }, folders.Select(f => f.Name).ToArray());
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), folders[1].CreationTime);

            Assert.Equal(20, _apc2.GetAllTaskResultCount().Result);
            // The console pages with key 4, the total it reads through, which filters nothing; a page holds 10 at most.
            List<DITRsultInfoHeader> headers = _apc2.GetQueryResultHeader(new Dictionary<int, string>() { { 4, "20" } }, 0, 10).Result;
            // Asking for page 0 with a size of 10 out of 20 results returns the first 10 headers.
            Assert.Equal(10, headers.Count);
            // Condition 1 is the instrument: each has its as-found result (drifted out of tolerance) and its as-left one.
            Guid instrumentId = headers[0].InstrumentID;
            List<DITRsultInfoHeader> ofInstrument = _apc2.GetQueryResultHeader(new Dictionary<int, string>() { { 1, instrumentId.ToString() } }, 0, 10).Result;
            // The instrument's two results are expected to be the first two headers of the
            // unfiltered page, in the same order.
            Assert.Equal(new[] { headers[0].ID, headers[1].ID }, ofInstrument.Select(h => h.ID).ToArray());
            Assert.Equal(new[] { false, true }, ofInstrument.Select(h => h.IsPassed).ToArray());

            // The result is looked up by its ID in the 32-digit "N" form, while the instrument
            // below is looked up by its ID in the default hyphenated form.
            DITResultInfo result = _apc2.GetTaskResult(headers[1].ID.ToString("N")).Result;
            Assert.Equal(headers[1].ID, result.ID);
            Assert.Equal("Wang", result.Operator);
            Assert.Equal(21.0, result.Temperature);
            DIInstrument instrument = _apc2.GetTaskInstrument(instrumentId.ToString()).Result;
            Assert.IsType<DIPressureDialGauge>(instrument);
            Assert.Equal("Dial gauge", instrument.Name);
            Assert.Equal(2, instrument.ResultCount);

            // ClearResult returns the number removed, 1, so the total drops from 20 to 19 and the
            // instrument's own count drops from 2 to 1.
            Assert.Equal(1, _apc2.ClearResult(headers[0].ID.ToString()).Result);
            Assert.Equal(19, _apc2.GetAllTaskResultCount().Result);
            Assert.Equal(1, _apc2.GetTaskInstrument(instrumentId.ToString()).Result.ResultCount);
            Assert.Empty(_apc2.GetFolderList(0, 10, folders[0].ID.ToString("N")).Result);

            Assert.Equal(2, _apc2.GetDataCount(DataType.BreatherValveData).Result);
            // Start 1 with count 1 returns the second record, "Valve 2", so the start index counts
            // from zero.
            BREAtherValveStruct record = _apc2.GetDataInfo<BREAtherValveStruct>(DataType.BreatherValveData, 1, 1).Result;
            Assert.Equal("Valve 2", record.Name);
            Assert.Equal("PV", record.type);
            Assert.Equal(5, record.InPointArray.values.Length);
            // A count alone starts at the first record.
            Assert.Contains("\"Valve 1\"", _apc2.GetDataInfo(DataType.BreatherValveData, count: 1).Result);
            // The record is deleted by the Guid read back from the device, and the record count
            // goes from 2 to 1.
            Assert.True(_apc2.DelData(DataType.BreatherValveData, record.Guid).IsCorrect);
            Assert.Equal(1, _apc2.GetDataCount(DataType.BreatherValveData).Result);
        }

        [Fact]
        public void SetsAndResetsTheBarometricSensorOffset()
        {
            // The offset is sent together with a year, month and day; the read-back holds the
            // offset in ListStands[0] and the date in three ushort fields.
            Assert.True(_apc2.SetCalibrationBarosensorOffset(0.25, 2026, 11, 30).IsCorrect);
            CalibrationDataStruct offset = _apc2.GetCalibrationBarosensorOffset().Result;
            Assert.Equal(0.25, offset.ListStands[0]);
            Assert.Equal(new ushort[] { 2026, 11, 30 }, new[] { offset.Year, offset.Month, offset.Day });

            Assert.True(_apc2.ResetCalibrationBarosensorOffset().IsCorrect);
            // After the reset, the offset reads back as 0.0.
            Assert.Equal(0.0, _apc2.GetCalibrationBarosensorOffset().Result.ListStands[0]);
        }

        [Fact]
        public void NumbersGoOutWithAPointUnderACommaDecimalCulture()
        {
            // 006 runs a console's device calls in the user's UI culture.
            using (new MachineCulture("de-DE"))
            {
                Assert.True(_apc2.SetCalibrationBarosensorOffset(0.25, 2026, 11, 30).IsCorrect);
                Assert.Equal(0.25, _apc2.GetCalibrationBarosensorOffset().Result.ListStands[0]);
                ElectricSourceRampConfig ramp = new ElectricSourceRampConfig() { Down = 4.5, Up = 19.5, UnitID = 1211, RiseTime = 20, FallTime = 15, WaitAt0 = 3, WaitAt100 = 4, Repeats = 2 };
                Assert.True(_apc2.SetElectricSourceRampConfig(ramp).IsCorrect);
                Assert.Equal(4.5, _apc2.GetElectricSourceRampConfig().Result.Down);
            }
        }

        [Fact]
        public void LiquidDeviceGivesUpOnARangeReplyItCannotRead()
        {
            // The liquid-device class connects to the same simulator port as _apc2.
            APC2LiquidDevice liquid = new APC2LiquidDevice(_simulator.Address, _simulator.Port);
            try
            {
                // The module answers "kPa(gauge), -100, 200", not the liquid form "(lower ~ upper) unit".
                Task<iResponse<PressureModuleInfo>> range = Task.Run(() => liquid.GetControlPressureModelRange(PressureModel.InterLowPressure));
                Assert.True(range.Wait(10000), "still resending");
                Assert.Equal(Selbera.Comm.Commander.iErrorCode.Fault2001, range.Result.ErrorCode);
                // The failed read carries four recorded exchanges in its Content.
                Assert.Equal(4, range.Result.Content.Count);
            }
            finally
            {
                liquid.Close();
            }
        }

        [Fact]
        public void ReadsBatteryVoltageAndRunsASelfCheck()
        {
            // Result[0] is the voltage and Result[2] is the capacity in percent.
            iResponse<double[]> battery = _apc2.GetBATTery();
            Assert.True(battery.IsCorrect);
            // Voltage, current and capacity; the voltage follows the capacity (6.4 V empty, 8.4 V full).
            Assert.InRange(battery.Result[2], 85.0, 86.0);
            // The voltage is traced from the capacity, for example 85.5 % gives 6.4 + 2.0 × 0.855
            // = 8.11 V, compared to 2 decimals.
            Assert.Equal(6.4 + 2.0 * battery.Result[2] / 100.0, battery.Result[0], 2);

            // The pressure self-check reads "0" before it starts, "1" right after Start, and "2"
            // once 300 ms have passed; the error reading is "0".
            Assert.Equal("0", _apc2.GetSelfCheck(CheckType.Pressure).Result);
            Assert.True(_apc2.SetSelfCheck(CheckType.Pressure, CheckDo.Start).IsCorrect);
            Assert.Equal("1", _apc2.GetSelfCheck(CheckType.Pressure).Result);
            Thread.Sleep(300);
            Assert.Equal("2", _apc2.GetSelfCheck(CheckType.Pressure).Result);
            Assert.Equal("0", _apc2.GetSelfCheckError(CheckType.Pressure).Result);
        }

        [Fact]
        public void SetsDateAndTimeFormatsClockAndSerialNumber()
        {
            Assert.True(_apc2.SetFactoryDateFormat(1).IsCorrect);
            Assert.True(_apc2.SetDateSeparator(2).IsCorrect);
            Assert.True(_apc2.SetSystemTimeFormat(true, 8).IsCorrect);
            // Date format 4 is refused with the device code "-224", while format 1 was accepted
            // above.
            Assert.Equal("-224", _apc2.SetFactoryDateFormat(4).ErrorCode.Code);

            DateTime when = new DateTime(2025, 12, 31, 23, 59, 30);
            // The date and the time are set by separate calls from the same DateTime; the
            // read-back may be up to 3 s later because the clock keeps running between the set and
            // the read.
            Assert.True(_apc2.SetSystemDate(when).IsCorrect);
            Assert.True(_apc2.SetSystemTime(when).IsCorrect);
            iResponse<DateTime> read = _apc2.GetSystemDateTime();
            Assert.True(read.IsCorrect);
            Assert.InRange((read.Result - when).TotalSeconds, 0, 3);

            Assert.True(_apc2.SetSerialNumber("APC2X0099").IsCorrect);
            // The new serial number must show up through GetSN, the same getter that
            // ConnectAndIdentify uses.
            Assert.Equal("APC2X0099", _apc2.GetSN());
        }

        [Fact]
        public void SwitchesTheWifiDhcp()
        {
            Assert.True(_apc2.SetWifiDhcp(OpenCloseState.Open).IsCorrect);
            Assert.Equal(OpenCloseState.Open, _apc2.GetWifiDhcp().Result);
        }

        [Fact]
        public void ControlBoardReadsControlDataOverCppi()
        {
            // The board is reached on loopback at the port that the constructor passed to the
            // simulator as board_port.
            APC2_ControlBoard board = new APC2_ControlBoard(IPAddress.Loopback, _boardPort);
            try
            {
                // The target is sent as a float (150f) and read back through GetTargetPressure as
                // the double 150.0.
                Assert.True(board.SetTargetPressureValue(150f).IsCorrect);
                Assert.True(board.SetPressureControlMode(BoardControlMode.Control).IsCorrect);
                Assert.Equal(BoardControlMode.Control, board.GetPressureControlMode().Result);
                Assert.Equal(150.0, board.GetTargetPressure().Result.Value);
                // The one-second pause comes before the real pressure is expected within 149 to
                // 151.
                Thread.Sleep(1000);

                // The DataModel of the ControlData passed in selects which block is read: Normal
                // here, Temperature below.
                iResponse<ControlData> data = board.GetControlData(new ControlData() { DataModel = ControlDataModel.Normal });
                Assert.True(data.IsCorrect);
                Assert.Equal(BoardControlMode.Control, data.Result.PressureControlMode);
                Assert.Equal(150f, data.Result.TargetPressure);
                Assert.InRange(data.Result.RealPressure, 149f, 151f);
                // The board reports 101.325 as the atmospheric pressure, compared exactly as a
                // float.
                Assert.Equal(101.325f, data.Result.AtmosPressure);
                // After the four temperatures comes the same mode data as after the plain block.
                iResponse<ControlData> temperatures = board.GetControlData(new ControlData() { DataModel = ControlDataModel.Temperature });
                Assert.Equal(data.Result.ExtralData.Length, temperatures.Result.ExtralData.Length);
                // The same controller as the SCPI side: it reports the board's target.
                Assert.Equal(150.0, _apc2.GetPressureControllerData_AllData().Result.TargetPressure.Value);
            }
            finally
            {
                board.Close();
            }
        }

        [Fact]
        public void RejectedCommandComesBackWithTheDeviceErrorCode()
        {
            // A target of 5000 is refused, and the response carries the device's own error code
            // instead of reporting success.
            iResponse response = _apc2.SetTargetPressureValue(5000.0);
            Assert.False(response.IsCorrect);
            Assert.Equal("-222", response.ErrorCode.Code);
            // The error was taken from the device's queue: the next command is clean.
            Assert.True(_apc2.SetTargetPressureValue(50.0).IsCorrect);
        }
    }
}
