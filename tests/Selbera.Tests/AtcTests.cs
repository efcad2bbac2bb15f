/*
 * Exercises ATCDevice against an InstrumentSimulator in the "atc" role. Each test gets a fresh
 * simulator and device from the constructor, which calls Connect until the line reports open, at
 * most five times. Dispose closes the device before the simulator. The tests cover temperature
 * control, thermocouple channels, stored sensors, tasks and results, the clock, the keyboard,
 * Wi-Fi, files, culture-dependent formatting and the 24 V rail reached through CPPI. One test runs
 * its own simulator started with echo=1, and the last checks a refused command.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using ATC.Documenting.Serialization.DIResults;
using ATC.Documenting.Serialization.DITasks;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain.Thermology;
using Xunit;
using CJCType = Selbera.Comm.Devices.ATC.Data.CJCType;
using ElectricityItemType = Selbera.Comm.Devices.ATC.Data.ElectricityItemType;

namespace Selbera.Tests
{
    /// <summary>
    /// The ATC jobs through ATCBase (ATCDevice(IPAddress, port)) against the instrument simulator.
    /// </summary>
    public class AtcTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly ATCDevice _atc;

        public AtcTests()
        {
            _simulator = new InstrumentSimulator("atc", "serial=ATC0042", "model=ATC-650B", "version=ATC-650B V2.03", "tau=0.2");
            _atc = new ATCDevice(_simulator.Address, _simulator.Port);
            // The line is opened first, as the program does when it opens an instrument: a set command
            // sent while the connection is still being made (the framework waits 1 s for it) is dropped.
            for (int attempt = 0; attempt < 5 && !_atc.CommInstance.IsOpen; attempt++)
                _atc.CommInstance.Connect();
        }

        public void Dispose()
        {
            _atc.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void ConnectAndIdentify()
        {
            // After Initialize, a device on this simulator, which is started without echo, must
            // report IsSupportECHO as false.
            _atc.Initialize();
            Assert.False(_atc.IsSupportECHO);
            Assert.True(_atc.IsExist());
            Assert.Equal("ATC-650B", _atc.GetName());
            Assert.Equal("ATC0042", _atc.GetSN());
            Assert.Equal("ATC-650B V2.03", _atc.GetVersion().Result);
        }

        [Fact]
        public void ControlsToTheTargetTemperatureAndBecomesStable()
        {
            Assert.True(_atc.SetStability(new Temperature(0.1, TemperatureUnit.C)).IsCorrect);
            Assert.Equal(0.1, _atc.GetStability().Result.Value, 6);
            // Before any target is set, the controller reports TEMPERATURE_STOP.
            Assert.Equal(ControllingTemperatureState.TEMPERATURE_STOP, _atc.GetControllingTemperatureStatus().Result);

            Assert.True(_atc.SetTargetTemperature(new Temperature(50, TemperatureUnit.C)).IsCorrect);
            // Setting a target moves the state to TEMPERATURE_HEATING at once.
            Assert.Equal(ControllingTemperatureState.TEMPERATURE_HEATING, _atc.GetControllingTemperatureStatus().Result);

            Stopwatch watch = Stopwatch.StartNew();
            // The state is polled every 100 ms, and the test fails if it has not reached
            // TEMPERATURE_STABILITY within 5 s.
            while (_atc.GetControllingTemperatureStatus().Result != ControllingTemperatureState.TEMPERATURE_STABILITY)
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "the block did not become stable");
                Thread.Sleep(100);
            }
            TemperatureControllerProcessValue pv = _atc.GetCurrentControlData().Result;
            Assert.Equal(TemperatureUnit.C, pv.MeasureTemperature.Unit);
            Assert.InRange(pv.MeasureTemperature.Value, 49.9, 50.1);
            Assert.True(pv.IsStable);
        }

        [Fact]
        public void SetsAThermocoupleChannelAndReadsTheChannelValues()
        {
            // CH1 is set to a type K thermocouple with a FIX cold junction at 0, then read back by
            // channel number 1; the lower measuring value must be -200.
            Assert.True(_atc.SetTCChannelProfile(ChannelEnum.CH1, TCSensorTypeList.TC_K, CJCType.FIX, 0).IsCorrect);
            var profile = _atc.GetTCChannelProfile(1);
            Assert.True(profile.IsCorrect);
            Assert.Equal(ElectricityItemType.TC, profile.Result.Type);
            Assert.Equal("K", profile.Result.SensorName);
            Assert.Equal(CJCType.FIX, profile.Result.CJCType);
            Assert.Equal(-200, profile.Result.MeausreLowerValue, 6);

            // The PV request returns a pair, and both values must read between 22.5 and 23.5.
            var values = _atc.GetChannelValues(RequestChannelValueType.PV);
            Assert.True(values.IsCorrect);
            Assert.InRange(values.Result.Item1.Float64Value, 22.5, 23.5);
            Assert.InRange(values.Result.Item2.Float64Value, 22.5, 23.5);
        }

        [Fact]
        public void AddsASensorAndReadsTheSensorHeadersBack()
        {
            Guid id = Guid.NewGuid();
            RTDCVDSensor sensor = new RTDCVDSensor();
            sensor.Id = id;
            sensor.Name = "PRT-7";
            sensor.SN = "S0007";
            sensor.Type = SensorType.RTDCVDSensor;
            sensor.IndateDays = 365;
            // The sensor type is also passed as the string "RTDCVDSensor", matching sensor.Type.
            Assert.True(_atc.SensorInfoAdd("RTDCVDSensor", sensor).IsCorrect);

            SearchCondition all = new SearchCondition();
            all.SearchAll = true;
            var headers = _atc.GetSensorHeaders(all);
            Assert.True(headers.IsCorrect);
            // With SearchAll set, Single requires that exactly the one added sensor comes back.
            SensorHeader header = Assert.Single(headers.Result);
            Assert.Equal(id, header.Id);
            Assert.Equal("PRT-7", header.Name);
            Assert.Equal("S0007", header.SN);
            Assert.Equal(SensorType.RTDCVDSensor, header.Type);
            Assert.Equal(365, header.IndateDays);
        }

        [Fact]
        public void StoresATaskAndAResultAndDeletesTheResults()
        {
            Guid taskId = Guid.NewGuid();
            DITask task = new DITask();
            task.Id = taskId;
            task.Name = "Dry block 50 C";
            Assert.True(_atc.AddTask(task).IsCorrect);
            var tasks = _atc.GetTaskHeaders(0, 10);
            Assert.True(tasks.IsCorrect);
            // Page 0 with size 10 must return just the added task, with its ID and name.
            DITask header = Assert.Single(tasks.Result);
            Assert.Equal(taskId, header.Id);
            Assert.Equal("Dry block 50 C", header.Name);

            Guid resultId = Guid.NewGuid();
            DIResult result = new DIResult();
            result.Id = resultId;
            result.TaskId = taskId;
            result.TaskName = task.Name;
            result.Operator = "Lee";
            result.IsPassed = true;
            // The result refers to the task through TaskId, and GetResult below looks it up by its
            // ID string.
            Assert.True(_atc.AddResult(result).IsCorrect);
            var read = _atc.GetResult(resultId.ToString());
            Assert.True(read.IsCorrect);
            Assert.Equal(taskId, read.Result.TaskId);
            Assert.Equal("Lee", read.Result.Operator);
            Assert.True(read.Result.IsPassed);
            Assert.Equal(1, _atc.GetResultCount().Result);

            // DeleteAllResults removes only results: the result count drops to 0 while the task
            // count stays 1.
            Assert.True(_atc.DeleteAllResults().IsCorrect);
            Assert.Equal(0, _atc.GetResultCount().Result);
            Assert.Equal(1, _atc.GetTaskCount().Result);
        }

        [Fact]
        public void SetsTheClockAndTheSerialNumber()
        {
            DateTime when = new DateTime(2030, 5, 6, 7, 8, 9);
            Assert.True(_atc.SetSystemDateTime(when).IsCorrect);
            iResponse<DateTime> clock = _atc.GetSystemDateTime();
            Assert.True(clock.IsCorrect);
            // The read-back may be up to 3 s later because the clock keeps running.
            Assert.InRange((clock.Result - when).TotalSeconds, 0, 3);

            Assert.True(_atc.SetSerialNumber("ATC7700").IsCorrect);
            Assert.Equal("ATC7700", _atc.GetSerialNumber().Result);
        }

        [Fact]
        public void LocksAndUnlocksTheKeyboard()
        {
            Assert.True(_atc.LockKeyboard().IsCorrect);
            // The lock state comes back through IsCorrect: locked makes IsKeyboardLocked correct
            // and IsKeyboardUnlocked not, and unlocking reverses both.
            Assert.True(_atc.IsKeyboardLocked().IsCorrect);
            Assert.False(_atc.IsKeyboardUnlocked().IsCorrect);

            Assert.True(_atc.UnlockKeyboard().IsCorrect);
            Assert.False(_atc.IsKeyboardLocked().IsCorrect);
            Assert.True(_atc.IsKeyboardUnlocked().IsCorrect);
        }

        [Fact]
        public void ReadsTheNameOfTheWifiNetwork()
        {
            Assert.True(_atc.ConnectWifiToHotspot("Lab-5G", "WPA2", "secret").IsCorrect);
            // The SSID passed to the hotspot connection is expected back from GetWifiSSID.
            Assert.Equal("Lab-5G", _atc.GetWifiSSID().Result.ToString());
        }

        [Fact]
        public void ReadsTheLanguagesOnOffer()
        {
            iResponse<string> languages = _atc.GetLanguageStates();
            Assert.True(languages.IsCorrect);
            // The languages come back as one comma-separated string.
            Assert.Equal("zh-CN,en-US", languages.Result);
        }

        [Fact]
        public void SetsTheHostDescription()
        {
            Assert.True(_atc.SetEquipment("TelveRia").IsCorrect);
            iResponse<string> equipment = _atc.GetEquipment();
            Assert.True(equipment.IsCorrect);
            // The description set through SetEquipment must read back unchanged from GetEquipment.
            Assert.Equal("TelveRia", equipment.Result);
        }

        [Fact]
        public void SetsTheClockAndAColdJunctionValueUnderTheMachinesCulture()
        {
            // A day-month-year machine: 6 May must not reach the instrument as 5 June.
            using (new MachineCulture("en-GB"))
            {
                DateTime when = new DateTime(2030, 5, 6, 7, 8, 9);
                Assert.True(_atc.SetSystemDateTime(when).IsCorrect);
                Assert.InRange((_atc.GetSystemDateTime().Result - when).TotalSeconds, 0, 3);
            }

            // A decimal-comma machine: 23.5 must not reach the instrument as the two fields 23 and 5.
            using (new MachineCulture("de-DE"))
            {
                Assert.True(_atc.SetTCChannelProfile(ChannelEnum.CH1, TCSensorTypeList.TC_K, CJCType.FIX, 23.5).IsCorrect);
                Assert.Equal(23.5, _atc.GetTCChannelProfile(1).Result.CJCCorrectedValue, 6);
            }
        }

        [Fact]
        public void WritesAFileAndReadsItsDataBack()
        {
            byte[] content = Encoding.ASCII.GetBytes("[Calibration]\r\nPoints=3\r\n");
            // The content is sent as Base64 text.
            string data = Convert.ToBase64String(content);
            // The CRC is computed over the raw bytes, not the Base64 text, and sent as a decimal
            // string.
            string crc = new CRCEntity(CRCCoding.CCITT).SumCcitt(content).ToString();
            Assert.True(_atc.WriteFile("cal.ini", data, crc).IsCorrect);

            iResponse<string> read = _atc.GetFileData("cal.ini");
            Assert.True(read.IsCorrect);
            // GetFileData returns the stored data and CRC joined by a comma.
            Assert.Equal(data + "," + crc, read.Result);
        }

        [Fact]
        public void SwitchesThe24VRailThroughTheElectricalBoard()
        {
            Assert.True(_atc.CPPI_Set24VOpenCloseState(OpenCloseState.Open).IsCorrect);
            Assert.Equal(OpenCloseState.Open, _atc.CPPI_Get24VOpenCloseState().Result);
            iResponse<double> rail = _atc.CPPI_Get24Voltage();
            Assert.True(rail.IsCorrect);
            // With the rail open, the voltage reads 24.0, and after closing it reads 0.0.
            Assert.Equal(24.0, rail.Result, 3);

            Assert.True(_atc.CPPI_Set24VOpenCloseState(OpenCloseState.Close).IsCorrect);
            Assert.Equal(0.0, _atc.CPPI_Get24Voltage().Result, 3);
        }

        [Fact]
        public void ReadsTheTunnelRepliesBehindTheEchoOfAnEchoingInstrument()
        {
            using (InstrumentSimulator echoing = new InstrumentSimulator("atc", "echo=1", "serial=ATC0099"))
            {
                ATCDevice atc = new ATCDevice(echoing.Address, echoing.Port);
                // IsSupportECHO is set before connecting, so every reply on this device is read
                // after the echo of its request.
                atc.IsSupportECHO = true;
                for (int attempt = 0; attempt < 5 && !atc.CommInstance.IsOpen; attempt++)
                    atc.CommInstance.Connect();
                try
                {
                    Assert.True(atc.CPPI_Set24VOpenCloseState(OpenCloseState.Open).IsCorrect);
                    Assert.Equal(24.0, atc.CPPI_Get24Voltage().Result, 3);
                    // A plain command must also come back correctly on the echoing line, and the
                    // serial number is this simulator's own "ATC0099".
                    Assert.Equal("ATC0099", atc.GetSerialNumber().Result);
                }
                finally
                {
                    atc.Close();
                }
            }
        }

        [Fact]
        public void ARejectedCommandGivesTheInstrumentsErrorCode()
        {
            // A 900 °C target is refused with the device code "-222", and no control starts: the
            // state stays TEMPERATURE_STOP.
            iResponse response = _atc.SetTargetTemperature(new Temperature(900, TemperatureUnit.C));
            Assert.False(response.IsCorrect);
            Assert.Equal("-222", response.ErrorCode.Code);
            Assert.Equal(ControllingTemperatureState.TEMPERATURE_STOP, _atc.GetControllingTemperatureStatus().Result);
        }
    }
}
