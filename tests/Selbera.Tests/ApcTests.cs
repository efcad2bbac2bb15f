/*
 * Exercises the firmware-specific device class APCV01 against an InstrumentSimulator in the "apc"
 * role, and also APCV02 and the serial class APC. The ApcTests fixture gets a fresh simulator and
 * APCV01 connection for every test, because xUnit creates one instance per test, and Dispose
 * closes the device before the simulator. Query opens its own TCP connection to read a raw reply,
 * separate from the device's connection. ApcOlderFirmwareTests and ApcSerialTests each build their
 * own simulator in a using block, the serial one on a pseudo-terminal linked at a temporary path.
 * Both close their device in finally, before the simulator is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Domain.Electricity;
using Selbera.Domain.Mechanics;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The APC jobs through the firmware variant APCV01 (IPAddress, port) against the instrument simulator.
    /// </summary>
    public class ApcTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly APCV01 _apc;

        public ApcTests()
        {
            _simulator = new InstrumentSimulator("apc", "serial=APC0042", "model=APC-MP", "version=APC V01.05");
            _apc = new APCV01(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            _apc.Close();
            _simulator.Dispose();
        }

        /// <summary>A ConST request straight to the simulator (for state the device class cannot read back).</summary>
        private string Query(string request)
        {
            // Each Query call opens and closes its own connection, so it never interleaves with
            // the exchanges on _apc's connection.
            using (TcpClient client = new TcpClient(_simulator.Address.ToString(), _simulator.Port))
            {
                NetworkStream stream = client.GetStream();
                // The request is ASCII and ends with a newline.
                byte[] data = Encoding.ASCII.GetBytes(request + "\n");
                stream.Write(data, 0, data.Length);
                StringBuilder reply = new StringBuilder();
                int b;
                // The loop reads byte by byte until a newline or the end of the stream (-1); the
                // newline is not appended, so "255:R:OKEYLOCK" gives back a reply such as
                // "255:F:OKEYLOCK:1".
                while ((b = stream.ReadByte()) >= 0 && b != '\n')
                    reply.Append((char)b);
                return reply.ToString();
            }
        }

        [Fact]
        public void ConnectAndIdentify()
        {
            Assert.True(_apc.Test());
            Assert.True(_apc.IsExist());
            // The version "APC V01.05" must parse into Prefix "APC", MajorVersion 1 and
            // MinorVersion 5.
            iResponse<iVersion> version = _apc.GetiVersion();
            Assert.True(version.IsCorrect);
            Assert.Equal("APC", version.Result.Prefix);
            Assert.Equal(1, version.Result.MajorVersion);
            Assert.Equal(5, version.Result.MinorVersion);
            Assert.Equal("APC0042", _apc.GetSN());
            Assert.Equal("APC-MP", _apc.GetName());
            // The model name "APC-MP" must map to DeviceModel.MP.
            Assert.Equal(DeviceModel.MP, _apc.GetDeviceModel().Result);

            // Another firmware generation does not take this instrument for its own.
            APCV02 other = new APCV02(_simulator.Address, _simulator.Port);
            // An APCV02 on the same simulator must answer IsExist with false, and it is closed
            // straight after.
            Assert.False(other.IsExist());
            other.Close();
        }

        [Fact]
        public void ReadsPressurePerModuleAndAllControllerData()
        {
            // The three module getters go through one loop as method groups; at rest, each must
            // read 0 kPa to 3 decimals.
            foreach (Func<iResponse<Pressure>> read in new Func<iResponse<Pressure>>[] { _apc.GetPressure_HPM, _apc.GetPressure_LPM, _apc.GetPressure_EPM })
            {
                iResponse<Pressure> p = read();
                Assert.True(p.IsCorrect);
                Assert.Equal(PressureUnit.kPa, p.Result.Unit);
                Assert.Equal(0, p.Result.Value, 3);
            }

            // The starting state expected from the simulator: measuring, stable, 4.0 mA on the
            // electrical side, not busy and no error.
            iResponse<PressureControllerData_AllData> all = _apc.GetPressureControllerData_AllData();
            Assert.True(all.IsCorrect);
            Assert.Equal(PressureControlMode.Measure, all.Result.ControlMode);
            Assert.Equal(PressureStableState.Stable, all.Result.StableState);
            Assert.Equal("mA", all.Result.ElectricalUnit);
            Assert.Equal(4.0, all.Result.ElectricalValue, 3);
            Assert.Equal(PressureUnit.kPa, all.Result.TargetPressure.Unit);
            Assert.False(all.Result.IsBusy);
            Assert.False(all.Result.IsError);
        }

        [Fact]
        public void ControlsToTheTargetThenVents()
        {
            // The 500 kPa target is set before the mode switches to Control.
            Assert.True(_apc.SetTargetPressure(new Pressure(500, PressureUnit.kPa)).IsCorrect);
            Assert.True(_apc.SetPressureControlMode(PressureControlMode.Control).IsCorrect);
            Assert.Equal(PressureControlMode.Control, _apc.GetPressureControlMode().Result);
            Assert.Equal(500, _apc.GetTargetPressure().Result.Value, 3);

            // Unlike the APC2 WaitStable, this condition needs a correct read, so a read error
            // does not end the wait.
            iResponse<PressureControllerData_PressureData> data = InstrumentSimulator.WaitFor(() => _apc.GetPressureControllerData_PressureData(),
                d => d.IsCorrect && d.Result.StableState == PressureStableState.Stable);
            Assert.InRange(data.Result.CurrentPressure.Value, 499, 501);

            // TotalVent is given a 5 s limit; afterwards the mode must read Vent and the pressure
            // must be within 0.1 of zero.
            Assert.True(_apc.TotalVent(TimeSpan.FromSeconds(5)).IsCorrect);
            Assert.Equal(PressureControlMode.Vent, _apc.GetPressureControlMode().Result);
            Assert.True(Math.Abs(_apc.GetPressure().Result.Value) < 0.1);
        }

        [Fact]
        public void RangesAndTheChangeOfThePressureUnit()
        {
            iResponse<PressureRangeDetailedInfo> info = _apc.GetPressureRangeDetailedInfo_HPM();
            Assert.True(info.IsCorrect);
            Assert.Equal(0, info.Result.Range.LowerValue);
            Assert.Equal(2000, info.Result.Range.UpperValue);
            Assert.Equal(PressureUnit.kPa, info.Result.Range.Unit);
            Assert.Equal(PressureType.Gauge, info.Result.PressureType);
            // The high-pressure module is 0 to 2000 kPa gauge with an accuracy of 0.02, compared
            // to 6 decimals.
            Assert.Equal(0.02, info.Result.Accuracy.Value, 6);

            // After the unit changes to bar, the current pressure and the target both come back in
            // bar, and a 5 bar target reads back as 5.
            Assert.True(_apc.SetPressureUnit(PressureUnit.bar).IsCorrect);
            Assert.Equal(PressureUnit.bar, _apc.GetPressureUnit().Result);
            Assert.Equal(PressureUnit.bar, _apc.GetPressure().Result.Unit);
            Assert.True(_apc.SetTargetPressure(new Pressure(5, PressureUnit.bar)).IsCorrect);
            iResponse<Pressure> target = _apc.GetTargetPressure();
            Assert.Equal(PressureUnit.bar, target.Result.Unit);
            Assert.Equal(5, target.Result.Value, 6);
        }

        [Fact]
        public void ElectricalMeasureAndSource()
        {
            // Each measure function must be selected before its reading: 4.0 mA, then 1.0 V, then
            // a closed switch.
            Assert.True(_apc.ChangeToMeasure_mA().IsCorrect);
            Assert.Equal(4.0, _apc.GetMeasureValue_mA().Result.Value, 3);
            Assert.True(_apc.ChangeToMeasure_V().IsCorrect);
            Assert.Equal(1.0, _apc.GetMeasureValue_V().Result.Value, 3);
            Assert.True(_apc.ChangeToMeasure_Switch().IsCorrect);
            Assert.Equal(MeasureItem.SW, _apc.GetMeasureItem().Result);
            Assert.Equal(OpenCloseState.Close, _apc.GetMeasureValue_Switch().Result);

            // Sourcing mA on external power must be reported as PowerSupplyMode.External before a
            // 12.5 mA source value is set and read back.
            Assert.True(_apc.ChangeToSource_mAByExternalPower().IsCorrect);
            Assert.Equal(PowerSupplyMode.External, _apc.GetCurrentSourcePowerSupplyMode().Result);
            Assert.True(_apc.SetSourceValue_mA(new Current(12.5, CurrentUnit.mA)).IsCorrect);
            Assert.Equal(12.5, _apc.GetSourceValue_mA().Result.Value, 3);

            Assert.True(_apc.Open24V().IsCorrect);
            Assert.Equal(Power24VState.On, _apc.Get24VState().Result);
            Assert.True(_apc.Close24V().IsCorrect);
            Assert.Equal(Power24VState.Off, _apc.Get24VState().Result);
        }

        [Fact]
        public void SystemDateTimeKeyboardLockAndBacklight()
        {
            DateTime set = new DateTime(2027, 3, 4, 5, 6, 7);
            // The read-back may be up to 2 s later because the clock keeps running after it is
            // set.
            Assert.True(_apc.SetSystemDateTime(set).IsCorrect);
            iResponse<DateTime> read = _apc.GetSystemDateTime();
            Assert.True(read.IsCorrect);
            Assert.InRange((read.Result - set).TotalSeconds, 0, 2);

            Assert.True(_apc.LockKeyboard().IsCorrect);
            // The last field of the raw reply is 1 while the keyboard is locked and 0 after it is
            // unlocked.
            Assert.Equal("255:F:OKEYLOCK:1", Query("255:R:OKEYLOCK"));
            Assert.True(_apc.UnlockKeyboard().IsCorrect);
            Assert.Equal("255:F:OKEYLOCK:0", Query("255:R:OKEYLOCK"));

            // The level is a cast from 7, and the raw OLEDBRIGHT reply must show that same 7.
            Assert.True(_apc.SetBackLight((BackLightLevel)7).IsCorrect);
            Assert.Equal("255:F:OLEDBRIGHT:7", Query("255:R:OLEDBRIGHT"));
        }

        [Fact]
        public void ADeviceErrorGivesItsCode()
        {
            // A 30 mA source value is refused with device code "03" and its description.
            iResponse response = _apc.SetSourceValue_mA(new Current(30, CurrentUnit.mA));
            Assert.False(response.IsCorrect);
            Assert.Equal("03", response.ErrorCode.Code);
            Assert.Equal("Parameter out of range", response.ErrorCode.Description);
            // Content holds one exchange per attempt: the first try plus RetryCount retries.
            Assert.Equal(_apc.RetryCount + 1, response.Content.Count);
            // The source keeps its value.
            Assert.Equal(4.0, _apc.GetSourceValue_mA().Result.Value, 3);
        }

        [Fact]
        public void ASourceCalibrationPointIsSentWithAPointOnACommaCulture()
        {
            using (new MachineCulture("de-DE"))
            {
                // The simulator does not calibrate (01), so the request itself shows what the device is sent.
                iResponse response = _apc.ECal_Source_Record(4.5);
                Assert.Contains("255:W:SCALVALUE:4.5", response.GetContent(withRequests: true));
            }
        }

        [Fact]
        public void AFontLibraryCRCWithoutAReplyIsAnError()
        {
            // The instrument does not answer the binary 0xF3 request: every attempt times out.
            iResponse<ushort> crc = _apc.getFontLibCRC(1, 70000);
            Assert.False(crc.IsCorrect);
            // Here too each attempt leaves one entry in Content, RetryCount + 1 in all.
            Assert.Equal(_apc.RetryCount + 1, crc.Content.Count);
        }

        [Fact]
        public void APressureTypeThatCannotBeReadIsAnError()
        {
            // No instrument answers: neither CPFORMSTAT nor the high-pressure module's range and type can be read.
            APCV01 gone = new APCV01(_simulator.Address, InstrumentSimulator.FreePort());
            iResponse<PressureType> type = gone.GetPressureType();
            // The device is closed before the asserts, so a failing assert does not leave it open.
            gone.Close();
            Assert.False(type.IsCorrect);
            // An unreadable type fails the response, and Result is PressureType.Unknown.
            Assert.Equal(PressureType.Unknown, type.Result);
        }
    }

    public class ApcOlderFirmwareTests
    {
        [Fact]
        public void AllControllerDataOfTheShortLayout()
        {
            // The version and layout arguments make this simulator answer as the older firmware
            // with the short data layout.
            using (InstrumentSimulator simulator = new InstrumentSimulator("apc", "version=APC V02.01", "layout=short"))
            {
                APCV02 apc = new APCV02(simulator.Address, simulator.Port);
                try
                {
                    // The reply has too few fields for the layout with the electrical signal; the same reply
                    // is read again as the short layout.
                    iResponse<PressureControllerData_AllData> all = apc.GetPressureControllerData_AllData();
                    Assert.True(all.IsCorrect);
                    Assert.Equal(PressureUnit.kPa, all.Result.CurrentPressure.Unit);
                    Assert.Equal(PressureControlMode.Measure, all.Result.ControlMode);
                    Assert.Equal(PressureStableState.Stable, all.Result.StableState);
                    // The short layout has no electrical signal, so ElectricalUnit is expected as
                    // an empty string.
                    Assert.Equal(string.Empty, all.Result.ElectricalUnit);
                    // The unit, the pressure and one OALLCTRLDATA exchange: no second request.
                    Assert.Equal(3, all.Content.Count);
                }
                finally
                {
                    apc.Close();
                }
            }
        }
    }

    /// <summary>
    /// The BP tasks of the console of 006 (apcInstrument): the class APC over the instrument's serial port,
    /// here the simulator's pseudo-terminal.
    /// </summary>
    public class ApcSerialTests
    {
        [Fact]
        public void BPTasksCountReadDeleteAndDeleteAll()
        {
            // A random eight-character suffix gives each run its own link path in the temp folder.
            string link = Path.Combine(Path.GetTempPath(), "ttyAPC" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (InstrumentSimulator simulator = InstrumentSimulator.OnPty(link, "apc", "version=APC V01.05"))
            {
                // The port is opened at 9600 baud, 8 data bits, two stop bits and no parity.
                APC apc = new APC(link, 9600, 8, StopBits.Two, Parity.None);
                try
                {
                    Assert.Equal(3, apc.GetBPTaskCount(BPTaskType.All).Result);
                    // Three tasks in all, two of which are Digital.
                    Assert.Equal(2, apc.GetBPTaskCount(BPTaskType.Digital).Result);

                    iResponse<BPTask> task = apc.GetBPTask(BPTaskType.Digital, 1);
                    Assert.True(task.IsCorrect);
                    Assert.Equal("PG-101", task.Result.TaskName);
                    Assert.Equal(BPTaskType.Digital, task.Result.BPTaskingType);
                    Assert.True(task.Result.IsPerformed);
                    Assert.Equal(5, task.Result.CalibrationPointNum);
                    // Each of the four IBitNum fields of this task reads 5.
                    Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { task.Result.HighAsFoundPressureIBitNum, task.Result.HighAsLeftPressureIBitNum, task.Result.LowAsFoundPressureIBitNum, task.Result.LowAsLeftPressureIBitNum });
                    List<ProcessCalibrationData> asFound = task.Result.GetAsFoundCalibrationData(task.Result.CalibrationPointNum, 0);
                    List<ProcessCalibrationData> asLeft = task.Result.GetAsLeftCalibrationData(task.Result.CalibrationPointNum, 1);
                    Assert.Equal(5, asFound.Count);
                    // The second as-found point reads 250 as the standard, 250.25 as the reading
                    // and 250.23 as the untapped reading, each compared to 3 decimals.
                    Assert.Equal(250, asFound[1].StandardValueUp, 3);
                    Assert.Equal(250.25, asFound[1].ReadingValueUp, 3);
                    Assert.Equal(250.23, asFound[1].ReadingValueNoTappedUp, 3);
                    Assert.Equal(1000.1, asLeft[4].ReadingValueDown, 2);

                    // Deleting Digital task 1 leaves one Digital task, and "PG-102" is then read
                    // at index 1.
                    Assert.True(apc.DeleteBPTask(BPTaskType.Digital, 1).IsCorrect);
                    Assert.Equal(1, apc.GetBPTaskCount(BPTaskType.Digital).Result);
                    Assert.Equal("PG-102", apc.GetBPTask(BPTaskType.Digital, 1).Result.TaskName);

                    // DeleteAllTasks empties every type, so the All count drops to 0.
                    Assert.True(apc.DeleteAllTasks().IsCorrect);
                    Assert.Equal(0, apc.GetBPTaskCount(BPTaskType.All).Result);
                    // A task that is no longer there is a failed read, not an empty task.
                    Assert.False(apc.GetBPTask(BPTaskType.Digital, 1).IsCorrect);
                }
                finally
                {
                    apc.Close();
                }
            }
        }
    }
}
