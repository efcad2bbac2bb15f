/*
 * Tests RTC and UTC devices over TCP, each test against its own simulator process, because xUnit
 * creates a new class instance per test. Each constructor starts the simulator and then connects
 * to its loopback port. Dispose closes the device before killing the process. The RTC tests check
 * identity against a simulator of another family, the board rails and fault bits, and one read of
 * all channels. The UTC tests read controller data and rails, and check each setter by reading the
 * value back.
 */
using System;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.PCB;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The RTC jobs through RTC(IPAddress, port) against the instrument simulator (family rtc).
    /// </summary>
    public class RtcTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly RTC _rtc;

        public RtcTests()
        {
            // The faults option makes the simulator flag the AD7190, which the diagnostics test
            // expects; the AD7193 is left unflagged.
            _simulator = new InstrumentSimulator("rtc", "faults=AD7190");
            _rtc = new RTC(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            _rtc.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void IsExistLooksForRtcInTheControllerVersion()
        {
            Assert.True(_rtc.IsExist());
            // A second simulator of family utc is started inside a using block, so it is killed
            // even when the assertion fails; the finally block closes the extra RTC connection
            // before that.
            using (InstrumentSimulator utcSimulator = new InstrumentSimulator("utc"))
            {
                RTC other = new RTC(utcSimulator.Address, utcSimulator.Port);
                try
                {
                    // An RTC pointed at a utc simulator connects but must answer false, so IsExist
                    // depends on the reply and not only on reaching the port.
                    Assert.False(other.IsExist());
                }
                finally
                {
                    other.Close();
                }
            }
        }

        [Fact]
        public void ReadsTheElectricalBoardDiagnosticsThroughCppi()
        {
            iResponse<double> positive5V = _rtc.CPPI_Get5VPositive();
            Assert.True(positive5V.IsCorrect);
            // The third argument compares to 3 decimal places.
            Assert.Equal(5.004, positive5V.Result, 3);
            // The simulator reports the AD7190 as faulted: its state is false (a set bit).
            iResponse<bool> ad7190 = _rtc.CPPI_GetAD7190State();
            Assert.True(ad7190.IsCorrect);
            Assert.False(ad7190.Result);
            // The unflagged AD7193 reads true, showing that only the bit the option set turns a
            // state false.
            Assert.True(_rtc.CPPI_GetAD7193State().Result);
        }

        [Fact]
        public void ReadsAllChannels()
        {
            iResponse<AllElectricityData> data = _rtc.GetAllChannelData();
            Assert.True(data.IsCorrect);
            Assert.Equal(CurrentUnit.mA, data.Result.CH1.PVUnit);
            // Expected current: 4 + 16 × 63/700 = 4 + 1.44 = 5.44 mA, compared to 4 decimal
            // places.
            Assert.Equal(4 + 16 * 63.0 / 700, data.Result.CH1.PV.Value, 4);
            Assert.Equal(Selbera.Domain.Thermology.TemperatureUnit.C, data.Result.EXT.PVUnit);
            Assert.Equal(24.03, data.Result.Volt24Value, 3);
            Assert.Equal(5.004, data.Result.Positive5Value, 3);
            // The negative rail keeps its sign through parsing.
            Assert.Equal(-5.802, data.Result.Negative5P8Value, 3);
        }
    }

    /// <summary>
    /// The UTC jobs through UTC(IPAddress, port) against the instrument simulator (family utc).
    /// </summary>
    public class UtcTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly UTC _utc;

        public UtcTests()
        {
            _simulator = new InstrumentSimulator("utc");
            _utc = new UTC(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            _utc.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void ReadsControllerRunDataAndRails()
        {
            Assert.True(_utc.IsExist());
            iResponse<ControllerRunInfo> run = _utc.GetControllerRunInfo();
            Assert.True(run.IsCorrect);
            Assert.Equal("MANUAL", run.Result.ControlMode);
            Assert.Equal(101.325, run.Result.Atmos, 3);
            Assert.Equal(12.03, _utc.GetController12V().Result, 3);
            Assert.Equal(24.05, _utc.GetController24V().Result, 3);
            Assert.Equal(36.8, _utc.GetControllerPCBTemperature().Result, 3);
        }

        [Fact]
        public void SetsFanSpeedAndHeaterPower()
        {
            Assert.True(_utc.SetControllerFanSpeed(FanSpeed.HalfSpeed).IsCorrect);
            // After HalfSpeed is set, the reading is 1400 and the open value 1.0; both are checked
            // to 3 places.
            Assert.Equal(1400, _utc.GetControllerFanSpeed().Result, 3);
            Assert.Equal(1.0, _utc.GetControllerFanOpenValue().Result, 3);

            // The power written through the upper-power setter must come back both from its own
            // getter and from GetHeatingPower.
            Assert.True(_utc.SetControllerUpperPower(300).IsCorrect);
            Assert.Equal(300, _utc.GetControllerUpperPower().Result, 3);
            Assert.Equal(300, _utc.GetHeatingPower().Result, 3);
        }

        [Fact]
        public void SetsTheCoolingControlMode()
        {
            // The mode is set to Fast and then to Conventional, each followed by a read. This way
            // a getter that only returns a default cannot pass both.
            Assert.True(_utc.SetCoolingControlMode(CoolingControlModeEnum.Fast).IsCorrect);
            Assert.Equal(CoolingControlModeEnum.Fast, _utc.GetCoolingControlMode().Result);
            Assert.True(_utc.SetCoolingControlMode(CoolingControlModeEnum.Conventional).IsCorrect);
            Assert.Equal(CoolingControlModeEnum.Conventional, _utc.GetCoolingControlMode().Result);
        }

        [Fact]
        public void ReadsAllChannelMeasureValues()
        {
            iResponse<AllMeasureValueItem> values = _utc.GetAllMeasureValue();
            Assert.True(values.IsCorrect);
            // The reference: a Pt100 at the 23 C the block starts at; the channels: the transmitter in mA.
            Assert.Equal(100 * (1 + 0.00385 * 23), values.Result.EXTElectricSignalValue, 3);
            Assert.Equal(4 + 16 * 63.0 / 700, values.Result.Ch1ElectricSignalValue, 4);
            // The fourth channel must match the first to 6 places.
            Assert.Equal(values.Result.Ch1ElectricSignalValue, values.Result.Ch4ElectricSignalValue, 6);
            Assert.Equal(24.05, values.Result.Total24V, 3);
        }
    }
}
