using System;
using System.IO;
using System.IO.Ports;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Data.CDP;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Domain.Mechanics;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The DPS-EX console's jobs of 006 (iDPSEX: live pressure and temperature, unit, zero and its cancel, range)
    /// through the module class on its serial port, here the simulator's pseudo-terminal.
    /// </summary>
    public class DpsexTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly DPSEX _dps;

        public DpsexTests()
        {
            string link = Path.Combine(Path.GetTempPath(), "ttyDPS" + Guid.NewGuid().ToString("N").Substring(0, 8));
            _simulator = InstrumentSimulator.OnPty(link, "dpsex", "serial=DPS-5");
            _dps = new DPSEX(link, 4800, 8, StopBits.Two, Parity.None);
        }

        public void Dispose()
        {
            _dps.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void LiveReadingUnitAndZero()
        {
            Assert.Contains("DPS", _dps.GetVersion().Result);
            Assert.Equal("DPS-5", _dps.GetSN());
            Assert.Equal("°C", _dps.GetTemperature().Result.Unit.Symbol);

            Pressure kpa = _dps.GetPressure().Result;
            Assert.Equal("kPa", kpa.Unit.Symbol);
            Assert.InRange(kpa.Value, 0.06, 0.18);

            // The unit is set as iDPSEX.SetCurrentUnit sends it, then readings and range come in bar.
            Assert.Equal("OK", _dps.Execute(RWMark.WRITE, "OUNIT:1137").GetResultString().Trim('\0').Split(':')[3]);
            Pressure bar = _dps.GetPressure().Result;
            Assert.Equal("bar", bar.Unit.Symbol);
            Assert.InRange(bar.Value, 0.0006, 0.0018);
            PressureRange range = _dps.GetPressureRange().Result;
            Assert.Equal(10.0, range.UpperValue);
            Assert.Equal("bar", range.Unit.Symbol);

            Assert.True(_dps.PressureZero().IsCorrect);
            Assert.InRange(_dps.GetPressure().Result.Value, -0.0002, 0.0002);
            Assert.True(_dps.CanclePressureZero().IsCorrect);
            Assert.InRange(_dps.GetPressure().Result.Value, 0.0006, 0.0018);
        }

        /// <summary>A read the module refuses ends at once with its code and the code's description.</summary>
        [Fact]
        public void RefusedReadCarriesTheModulesCode()
        {
            _dps.RetryCount = 2;
            Assert.Equal(1, _dps.GetManyRangeCount().Result);
            Assert.Equal(1000.0, _dps.GetManyRangeInfoByID(1).Result.Range.UpperValue);
            iResponse<PressureRangeDetailedInfo> missing = _dps.GetManyRangeInfoByID(2);
            Assert.False(missing.IsCorrect);
            Assert.Equal("03", missing.ErrorCode.Code);
            Assert.Equal(FaultIDConverter.FaultDictionary["03"], missing.ErrorCode.Description);
            Assert.Single(missing.Content);
        }
    }
}
