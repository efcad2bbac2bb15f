/*
 * Each test gets its own simulator, because xUnit builds a new instance of the class for every
 * test. It is started with a fixed serial and a free port for the sub-board, and a PCB client is
 * connected to it. Most tests call a setter on the client, check IsCorrect on the returned
 * iResponse, and then compare the Result of the matching getter. Several wrap calls in
 * MachineCulture to check that numbers and dates reach the instrument in the same form under any
 * culture. Dispose closes the client before stopping the simulator.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.PCB;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITasks;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Xunit;
using AirValveTool = Selbera.Comm.Devices.PCB.Data.AirValveTool;

namespace Selbera.Tests
{
    /// <summary>
    /// The PCB jobs through PCB(IPAddress, port) against the instrument simulator (family pcb); the air-valve
    /// sub-board through AirValveComponent(IPAddress, port) on the simulator's board port.
    /// </summary>
    public class PcbTests : IDisposable
    {
        /// <summary>
        /// The board port is chosen before the simulator starts so it can be passed as an option
        /// and reused by the air-valve test.
        /// </summary>
        private readonly int _boardPort;
        private readonly InstrumentSimulator _simulator;
        private readonly PCB _pcb;

        public PcbTests()
        {
            _boardPort = InstrumentSimulator.FreePort();
            // The serial given here is what GetSN and the live data's DeviceId must report.
            _simulator = new InstrumentSimulator("pcb", "serial=PCB0042", "board_port=" + _boardPort);
            _pcb = new PCB(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            // The client is closed before the simulator stops.
            _pcb.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void ConnectAndIdentify()
        {
            Assert.True(_pcb.IsExist());
            Assert.Equal("PCB-660", _pcb.GetName());
            Assert.Equal("PCB0042", _pcb.GetSN());
        }

        [Fact]
        public void ControlsToTheTargetTemperature()
        {
            Assert.True(_pcb.SetTargetTemperature(new Temperature(50, TemperatureUnit.C)).IsCorrect);
            // The block starts at 23 C, so a 50 C target puts the controller into heating straight
            // away.
            Assert.Equal(ControllingTemperatureState.TEMPERATURE_HEATING, _pcb.GetControllingTemperatureStatus().Result);
            iResponse<Temperature> target = _pcb.GetCurrentSetTemperature();
            Assert.True(target.IsCorrect);
            Assert.Equal(50, target.Result.Value, 6);
            Assert.Equal(TemperatureUnit.C, target.Result.Unit);

            iResponse<ControllingTemperatureState> state = _pcb.GetControllingTemperatureStatus();
            // The loop polls every 100 ms for at most 40 tries, about four seconds, and stops as
            // soon as the state reads stable.
            for (int i = 0; i < 40 && state.Result != ControllingTemperatureState.TEMPERATURE_STABILITY; i++)
            {
                Thread.Sleep(100);
                state = _pcb.GetControllingTemperatureStatus();
            }
            Assert.Equal(ControllingTemperatureState.TEMPERATURE_STABILITY, state.Result);
            iResponse<TemperatureControllerProcessValue> process = _pcb.GetCurrentControlData();
            Assert.True(process.IsCorrect);
            Assert.True(process.Result.IsStable);
            // A stable reading must lie within 0.05 C of the target.
            Assert.InRange(process.Result.MeasureTemperature.Value, 49.95, 50.05);
        }

        [Fact]
        public void ReadsTheControllerSettings()
        {
            // The instrument starts with an absolute slew rate of 10, in its unit C.
            iResponse<ControllingTemperatureSettings> settings = _pcb.GetControllingTemperatureSettings();
            Assert.True(settings.IsCorrect);
            Assert.Equal(SlewrateValueType.VALUE, settings.Result.SlewrateType);
            Assert.Equal(10, settings.Result.Slewrate.Value);
            Assert.Equal(TemperatureUnit.C, settings.Result.Slewrate.Unit);
        }

        [Fact]
        public void ReadsTheChannelCurrentAndVoltage()
        {
            // Item1 of the tuple is the loop current and Item2 the voltage.
            iResponse<Tuple<PhysicalData, PhysicalData>> values = _pcb.GetChannelValues(RequestChannelValueType.PV);
            Assert.True(values.IsCorrect);
            Assert.Equal(CurrentUnit.mA, values.Result.Item1.Unit);
            Assert.Equal(VoltageUnit.V, values.Result.Item2.Unit);
            // The block's transmitter: 4-20 mA over -40..660 C at the 23 C it starts at, across 250 ohm.
            Assert.Equal(4 + 16 * 63.0 / 700, values.Result.Item1.Value, 4);
            // 5.44 mA across 250 ohm is 1.36 V. With the current in mA the factor is 0.25
            // kilo-ohm, so 5.44 * 0.25 = 1.36.
            Assert.Equal(values.Result.Item1.Value * 0.25, values.Result.Item2.Value, 4);
        }

        [Fact]
        public void ReadsTheRtdChannelsWiring()
        {
            // Channel 2 is the RTD channel, and it reports a four-wire connection.
            iResponse<RTDChannelInfo> info = _pcb.GetChannelInformation(2);
            Assert.True(info.IsCorrect);
            Assert.Equal(4, info.Result.WireType);
        }

        [Fact]
        public void SetsTheControllerFanSpeed()
        {
            // Each FanSpeed value reads back as a fraction: HalfSpeed as 0.5 and FullSpeed as 1.0.
            Assert.True(_pcb.SetControllerFanSpeed(FanSpeed.HalfSpeed).IsCorrect);
            Assert.Equal(0.5, _pcb.GetControllerFanSpeed().Result);
            Assert.True(_pcb.SetControllerFanSpeed(FanSpeed.FullSpeed).IsCorrect);
            Assert.Equal(1.0, _pcb.GetControllerFanSpeed().Result);

            // On a machine whose culture writes a decimal comma the half speed still goes out as 0.5.
            using (new MachineCulture("de-DE"))
            {
                // Under de-DE, double formatting with the current culture would write "0,5", so
                // this passes only if the client formats the value without the thread culture.
                Assert.True(_pcb.SetControllerFanSpeed(FanSpeed.HalfSpeed).IsCorrect);
                Assert.Equal(0.5, _pcb.GetControllerFanSpeed().Result);
            }
        }

        [Fact]
        public void ReadsTheHeatingPowerAndTheControllerAlarm()
        {
            // Far below the 600 C target the heater runs at full power.
            Assert.True(_pcb.SetTargetTemperature(new Temperature(600, TemperatureUnit.C)).IsCorrect);
            iResponse<double> power = _pcb.GetHeatingPower();
            Assert.True(power.IsCorrect);
            // Power is read as a percentage, and 100 means the heater is fully on.
            Assert.Equal(100, power.Result);
            Assert.True(_pcb.GetControllerAlarm().IsCorrect);
        }

        [Fact]
        public void ReadsLiveDataAsProtobuf()
        {
            Assert.True(_pcb.SetTargetTemperature(new Temperature(80, TemperatureUnit.C)).IsCorrect);
            // GetLiveData returns the protobuf record directly rather than an iResponse, so a
            // failed read shows up as null.
            Selbera.Comm.Devices.PCB.Data.PB.LiveData live = _pcb.GetLiveData();
            Assert.NotNull(live);
            Assert.Equal("PCB0042", live.DeviceId);
            // The target comes back as a plain number, with its unit given separately as an ID.
            Assert.Equal(80, live.Controller.TargetNumber);
            Assert.Equal(TemperatureUnit.C.ID, live.Controller.UnitId);
            Assert.True(live.Controller.IsControlling);
            Assert.Equal(CurrentUnit.mA.ID, live.Channel1.ElectricityStub.PrimaryValue.UnitId);
        }

        [Fact]
        public void AddsReadsAndDeletesTasks()
        {
            // A task run at 0 C ambient with no dwell for the device under test keeps both zeros.
            DITask first = new DITask() { Id = Guid.NewGuid(), Name = "Thermometer A",
                TestInfo = new DITestInfo { Temperature = 0, StandardSettings = new DIStandardSettings { DUTStabilityTimeSeconds = 0 } } };
            // The second task carries no TestInfo, so the instrument must store a task with only
            // an Id and a Name.
            DITask second = new DITask() { Id = Guid.NewGuid(), Name = "Thermometer B" };
            Assert.True(_pcb.AddTask(first).IsCorrect);
            Assert.True(_pcb.AddTask(second).IsCorrect);

            iResponse<List<DITask>> headers = _pcb.GetTaskHeaders(0, 10);
            Assert.True(headers.IsCorrect);
            // Headers come back in the order the tasks were added.
            Assert.Equal(new[] { first.Id, second.Id }, headers.Result.ConvertAll(t => t.Id));
            Assert.Equal("Thermometer B", headers.Result[1].Name);
            Assert.Equal(0, headers.Result[0].TestInfo.Temperature);
            Assert.Equal(0, headers.Result[0].TestInfo.StandardSettings.DUTStabilityTimeSeconds);
            // The arguments are a start index and a count: starting at 1 skips the first of the
            // two tasks and leaves one.
            Assert.Single(_pcb.GetTaskHeaders(1, 10).Result);

            // After deleting all tasks, a read succeeds with an empty list rather than failing.
            Assert.True(_pcb.DeleteAllTasks().IsCorrect);
            headers = _pcb.GetTaskHeaders(0, 10);
            Assert.True(headers.IsCorrect);
            Assert.Empty(headers.Result);
        }

        [Fact]
        public void SetsTheCalibrationDueDate()
        {
            // The flag enables the due date. A date far in the future means the calibration is not
            // yet due.
            Assert.True(_pcb.SetDeviceCalDueDate(true, new DateTime(2099, 6, 30)).IsCorrect);
            Assert.Equal(new DateTime(2099, 6, 30), _pcb.GetDeviceCalDueDate().Result);
            Assert.False(_pcb.GetDeviceCalDueState().Result);

            // Yesterday's date makes the due state report true.
            Assert.True(_pcb.SetDeviceCalDueDate(true, DateTime.Today.AddDays(-1)).IsCorrect);
            Assert.True(_pcb.GetDeviceCalDueState().Result);
        }

        [Fact]
        public void SetsTheSystemDateTimeAndSerialNumber()
        {
            DateTime when = new DateTime(2031, 3, 4, 5, 6, 7);
            Assert.True(_pcb.SetSystemDateTime(when).IsCorrect);
            iResponse<DateTime> clock = _pcb.GetSystemDateTime();
            Assert.True(clock.IsCorrect);
            // The instrument's clock keeps running after it is set, so the reading may be up to
            // three seconds past the set time.
            Assert.InRange(clock.Result, when, when.AddSeconds(3));
            Assert.Equal(when.TimeOfDay.Hours, _pcb.GetSystemTime().Result.Hour);

            // On a day-month-year machine 6 May must not reach the instrument as 5 June.
            using (new MachineCulture("en-GB"))
            {
                // Day 6 and month 5 differ, so a swap of day and month would show up in the range
                // check below.
                DateTime may = new DateTime(2030, 5, 6, 7, 8, 9);
                Assert.True(_pcb.SetSystemDateTime(may).IsCorrect);
                Assert.InRange(_pcb.GetSystemDateTime().Result, may, may.AddSeconds(3));
            }

            Assert.True(_pcb.SetSerialNumber("PCB0077").IsCorrect);
            Assert.Equal("PCB0077", _pcb.GetSerialNumber().Result);
        }

        [Fact]
        public void ListsTheLogFiles()
        {
            // Each log file is named by the instrument's clock when logging starts, with dashes and no space.
            Assert.True(_pcb.SetSystemDateTime(new DateTime(2014, 8, 25, 12, 1, 52)).IsCorrect);
            Assert.True(_pcb.StartLogging().IsCorrect);
            Assert.True(_pcb.StopLogging().IsCorrect);
            Assert.True(_pcb.SetSystemDateTime(new DateTime(2014, 8, 26, 12, 1, 19)).IsCorrect);
            // The second log is still open when the list is read, and it is listed all the same.
            Assert.True(_pcb.StartLogging().IsCorrect);

            iResponse<string[]> logs = _pcb.GetAllLog();
            Assert.True(logs.IsCorrect);
            Assert.Equal(new[] { "a_2014-8-25_12-1-52.log", "a_2014-8-26_12-1-19.log" }, logs.Result);
        }

        [Fact]
        public void SetsTheEventStatusEnableRegister()
        {
            Assert.True(_pcb.SetUpRegister(32).IsCorrect);
            // The register value comes back as text, not as a number.
            Assert.Equal("32", _pcb.GetRegister().Result);
        }

        [Fact]
        public void DrivesTheAirValveBoardOverCppi()
        {
            // The sub-board is a separate connection on the board port. It is closed in the
            // finally block so it does not outlive a failed assertion.
            AirValveComponent board = new AirValveComponent(_simulator.Address, _boardPort);
            try
            {
                // Opening valve one fully sets its open switch and clears its close switch. Valve
                // two is left alone and stays closed.
                Assert.True(board.SetAirValveControlParameter(AirValveTool.Location.one, 1.0).IsCorrect);
                // Half fan control on every location is read back as a fan speed of 1500.
                Assert.True(board.SetFanControlParameter(AirValveTool.Location.all, 0.5).IsCorrect);
                iResponse<AirValveTool.RunningData> running = board.GetRunningData();
                Assert.True(running.IsCorrect);
                Assert.True(running.Result.OpenSwitch_01);
                Assert.False(running.Result.CloseSwitch_01);
                Assert.True(running.Result.CloseSwitch_02);
                Assert.Equal(1500f, running.Result.Fanspeed);
                Assert.Equal(1, board.GetControlState().Result);

                // Resetting valve one brings the control state back from 1 to 0.
                Assert.True(board.Reset(AirValveTool.Location.one).IsCorrect);
                Assert.Equal(0, board.GetControlState().Result);
            }
            finally
            {
                board.Close();
            }
        }

        [Fact]
        public void RejectedSetCommandGivesTheDeviceErrorCode()
        {
            // 900 C is above the block's range: the instrument refuses it with -222 in its error queue.
            iResponse response = _pcb.SetTargetTemperature(new Temperature(900, TemperatureUnit.C));
            Assert.False(response.IsCorrect);
            Assert.Equal("-222", response.ErrorCode.Code);
            // A refused target leaves the controller stopped rather than heating toward the value.
            Assert.Equal(ControllingTemperatureState.TEMPERATURE_STOP, _pcb.GetControllingTemperatureStatus().Result);
        }
    }
}
