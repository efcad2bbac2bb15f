/*
 * Exercises an HPC controller over its network address against a simulator started with a set
 * serial, model and version. xUnit gives each test a new instance, so each test starts with a
 * fresh simulator state that Dispose tears down after closing the client. The tests cover
 * identity, per-module pressure units, control to a set-point and venting, the system clock under
 * a day-month culture, and the device's refusal of an out-of-range target.
 */
using System;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Domain.Mechanics;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The HPC jobs through HPC(IPAddress, port) against the instrument simulator.
    /// </summary>
    public class HPCTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly HPC _hpc;

        public HPCTests()
        {
            // The identity tests below compare against these serial, model and version values.
            _simulator = new InstrumentSimulator("hpc", "serial=HPC0042", "model=HPC-MP", "version=HPC-MP V1.08");
            _hpc = new HPC(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            _hpc.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void ConnectAndIdentify()
        {
            Assert.True(_hpc.IsExist());
            Assert.Equal("HPC-MP", _hpc.GetName());
            Assert.Equal("HPC0042", _hpc.GetSN());
            iResponse<iVersion> version = _hpc.GetiVersion_Controller();
            Assert.True(version.IsCorrect);
            Assert.Equal("HPC-MP", version.Result.Prefix);
            Assert.Equal(1, version.Result.MajorVersion);
            // Version "V1.08" parses to major 1 and minor 8, with the prefix taken from the model.
            Assert.Equal(8, version.Result.MinorVersion);
            Assert.Equal(Selbera.Comm.Data.HPC.DeviceModel.MP, _hpc.GetDeviceModel().Result);
        }

        [Fact]
        public void ReadsPressureInTheModuleUnitAndChangesTheUnit()
        {
            iResponse<Pressure> ipm = _hpc.GetPressure_IPM();
            Assert.True(ipm.IsCorrect);
            Assert.Equal(PressureUnit.kPa, ipm.Result.Unit);

            Assert.True(_hpc.SetPressureUnit_EPM_A(PressureUnit.psi).IsCorrect);
            Assert.Equal(PressureUnit.psi, _hpc.GetPressure_EPM_A().Result.Unit);
            // A unit change on module A leaves module B in kPa, so each module keeps its own unit.
            Assert.Equal(PressureUnit.kPa, _hpc.GetPressure_EPM_B().Result.Unit);
            Assert.Equal(PressureUnit.psi, _hpc.GetPressureUnit_EPM_A().Result);
        }

        [Fact]
        public void ControlsToTheSetPointThenVents()
        {
            Assert.True(_hpc.SetTargetPressure(new Pressure(2, PressureUnit.bar)).IsCorrect);
            Assert.True(_hpc.SetPressureControlMode(PressureControlMode.Control).IsCorrect);
            Assert.Equal(PressureControlMode.Control, _hpc.GetPressureControlMode().Result);
            iResponse stable = WaitStable();
            Assert.True(stable.IsCorrect);
            Pressure reached = _hpc.GetPressure_IPM().Result;
            // After a set-point given in bar, the internal module reads in bar as well.
            Assert.Equal(PressureUnit.bar, reached.Unit);
            // Stable means within 0.05 % of the 2000 kPa range (0.01 bar) of the set-point.
            Assert.InRange(reached.Value, 1.99, 2.01);

            Assert.True(_hpc.SetPressureControlMode(PressureControlMode.Vent).IsCorrect);
            Assert.True(WaitStable().IsCorrect);
            Assert.InRange(_hpc.GetPressure_IPM().Result.Value, -0.01, 0.01);
        }

        /// <summary>
        /// Polls IsPressureStable up to 50 more times, 100 ms apart (about 5 s), and returns the
        /// last response for the caller to assert.
        /// </summary>
        private iResponse WaitStable()
        {
            iResponse stable = _hpc.IsPressureStable();
            for (int i = 0; i < 50 && !stable.IsCorrect; i++)
            {
                Thread.Sleep(100);
                stable = _hpc.IsPressureStable();
            }
            return stable;
        }

        [Fact]
        public void SetsAndReadsTheSystemDateTime()
        {
            DateTime when = new DateTime(2025, 12, 31, 23, 59, 30);
            Assert.True(_hpc.SetSystemDateTime(when).IsCorrect);
            iResponse<DateTime> read = _hpc.GetSystemDateTime();
            Assert.True(read.IsCorrect);
            // The clock keeps running after it is set, so up to 3 s of drift is accepted.
            Assert.InRange((read.Result - when).TotalSeconds, 0, 3);
            Assert.True(_hpc.RTCCheck(when));
        }

        [Fact]
        public void SetsTheClockOnADayMonthYearMachine()
        {
            // 6 May must not reach the instrument as 5 June.
            using (new MachineCulture("en-GB"))
            {
                // Day and month differ and are both 12 or less, so if they were swapped the date
                // would still be valid, just wrong.
                DateTime when = new DateTime(2030, 5, 6, 7, 8, 9);
                Assert.True(_hpc.SetSystemDateTime(when).IsCorrect);
                Assert.InRange((_hpc.GetSystemDateTime().Result - when).TotalSeconds, 0, 3);
            }
        }

        [Fact]
        public void RejectedCommandComesBackWithTheDeviceErrorCode()
        {
            // 50 MPa is beyond the controller's limit, and the device answers with code -222.
            iResponse response = _hpc.SetTargetPressure(new Pressure(50, PressureUnit.MPa));
            Assert.False(response.IsCorrect);
            Assert.Equal("-222", response.ErrorCode.Code);
            // The error was taken from the device's queue: the next command is clean.
            Assert.True(_hpc.SetTargetPressure(new Pressure(100, PressureUnit.kPa)).IsCorrect);
        }
    }
}
