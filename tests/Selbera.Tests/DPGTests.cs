/*
 * Drives a DPG3SCPI device over a socket client against a new instrument simulator per test, set
 * to read a steady 500 kPa. Settings go through the device's Set methods, each answer must have
 * IsCorrect true, and the matching Get methods return decoded values in Result. Dispose closes the
 * device before the simulator it talks to. The last test runs its own simulator on a
 * pseudo-terminal to reach a DPG4 model over a serial connection.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Devices.DPG2.Data.Enums;
using Selbera.Comm.Devices.DPG2.Data.Structs;
using Selbera.Comm.Devices.DPG2.DPG4;
using Selbera.Domain.Mechanics;
using Selbera.Domain.Thermology;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The jobs of the DPG2/DPG3/DPG4 consoles through the library (Selbera.Comm.Devices.DPG2) against the simulator.
    /// </summary>
    public class DPGTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly DPG3SCPI _dpg;

        public DPGTests()
        {
            _simulator = new InstrumentSimulator("dpg3", "pressure_kpa=500", "swing_kpa=0", "serial=DPG3-0042");
            _dpg = new DPG3SCPI(CommClient.Create(new SocketCommSettings(_simulator.Address, _simulator.Port, true)));
        }

        public void Dispose()
        {
            _dpg.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void LiveReadingFollowsTheDisplayUnit()
        {
            Assert.True(_dpg.IsExist());
            Assert.Equal("DPG3-0042", _dpg.GetSN());
            // The unit is sent as its Value rendered as text, the same form used later for the
            // custom unit code -1.
            Assert.True(_dpg.SetPressureUnit(PressureUnit.bar.Value.ToString()).IsCorrect);

            PressureStruct reading = _dpg.GetPressureStruct(PressureStructType.PressureTemperature).Result;
            Assert.Equal(PressureUnit.bar, reading.Pressure.Unit);
            // 500 kPa shown in bar is 5.0, and the range's upper bound also comes back in bar.
            Assert.Equal(5.0, reading.Pressure.Value, 6);
            Assert.Equal(TemperatureUnit.C, reading.Temperature.Unit);
            Assert.InRange(reading.Temperature.Value, 22, 24);
            PressureRange range = _dpg.GetPressureRange().Result;
            Assert.Equal(PressureUnit.bar, range.Unit);
            Assert.Equal(20.0, range.UpperValue, 6);
        }

        [Fact]
        public void ZeroTareAndPeak()
        {
            Assert.True(_dpg.SetTareData(new PressureTare { TareState = OpenCloseState.On, TarePressure = new Pressure(100, PressureUnit.kPa) }).IsCorrect);
            // With a 100 kPa tare on, the primary reading is 500 − 100 = 400.
            Assert.Equal(400.0, _dpg.GetPressureStruct(PressureStructType.PrimaryPressure).Result.Pressure.Value, 6);
            Assert.True(_dpg.PressureZero().IsCorrect);
            // After zeroing, the primary reading is -100 while the Raw reading below stays 500, so
            // tare and zero change only the derived value.
            Assert.Equal(-100.0, _dpg.GetPressureStruct(PressureStructType.PrimaryPressure).Result.Pressure.Value, 6);
            Assert.True(_dpg.ResetPeakData().IsCorrect);
            PressureRange peak = _dpg.GetPeakData().Result;
            // Right after the reset, both peak bounds equal the current primary reading of -100.
            Assert.Equal(-100.0, peak.LowerValue, 6);
            Assert.Equal(-100.0, peak.UpperValue, 6);
            Assert.Equal(500.0, _dpg.GetPressureStruct(PressureStructType.Raw).Result.Pressure.Value, 6);
        }

        /// <summary>The console's "settings" and "refresh all": what is written reads back.</summary>
        [Fact]
        public void SettingsReadBack()
        {
            Assert.True(_dpg.SetAlarmData(new PressureAlarm { AlarmState = OpenCloseState.On, AlarmRange = new PressureRange(1, 10, PressureUnit.bar) }).IsCorrect);
            Assert.True(_dpg.SetBackLightingInfo(new BackLightStruct { BrightnessPercent = 40, BackLightTime = 60 }).IsCorrect);
            Assert.True(_dpg.SetKeyboardState(OpenCloseState.Open).IsCorrect);
            Assert.True(_dpg.SetPressureRate(new PressureRate { RateMode = RateMode.Limited, RateCounts = 5, RateSeconds = 2 }).IsCorrect);
            Assert.True(_dpg.SetDisplayDigit(DisplayDigit.SixDigit).IsCorrect);
            Assert.True(_dpg.SetFilterInfo(new FilterStruct { FilterType = FilterType.MovingAveraging, FirstFilterCoefficient = 0.2, SampleQuantity = 12, LogarithmExtremum = 3 }).IsCorrect);
            Assert.True(_dpg.SetPressureType(PressureType.Absolute).IsCorrect);
            Assert.True(_dpg.SetAutoPowerOff(new AutoPowerOff { AutoPowerOffState = OpenCloseState.On, AutoPowerOffTime = 1800 }).IsCorrect);
            Assert.True(_dpg.SetSubViewDisplayInfo(DPG3SubViewType.Temperature).IsCorrect);
            Assert.True(_dpg.SetSystemDate(new DateTime(2030, 2, 3)).IsCorrect);

            PressureAlarm alarm = _dpg.GetAlarmData().Result;
            Assert.Equal(OpenCloseState.On, alarm.AlarmState);
            // The lower bound was set as 1 bar and reads back as 100, the same pressure in kPa.
            Assert.Equal(100.0, alarm.AlarmRange.LowerValue, 6);
            Assert.Equal(40, _dpg.GetBackLightingInfo().Result.BrightnessPercent);
            Assert.Equal(RateMode.Limited, _dpg.GetPressureRate().Result.RateMode);
            Assert.Equal(DisplayDigit.Digit6, _dpg.GetDisplayDigit().Result);
            Assert.Equal(12, _dpg.GetFilterInfo().Result.SampleQuantity);
            Assert.Equal(PressureType.Absolute, _dpg.GetPressureType().Result);
            Assert.Equal(1800, _dpg.GetAutoPowerOff().Result.AutoPowerOffTime);
            Assert.Equal(DPG3SubViewType.Temperature, _dpg.GetDPG3SubViewDisplayInfo().Result);
            Assert.Equal(new DateTime(2030, 2, 3), _dpg.GetSystemDate().Result);
        }

        /// <summary>
        /// Start, stop, the file list and its headers, every byte of the new file read by memory address, and delete
        /// all behind the password.
        /// </summary>
        [Fact]
        public void DataLoggingRecordsReadsBackAndDeletes()
        {
            // The interval is written as 0.5 and reads back below as LoggerInterval 500.0.
            Assert.True(_dpg.SetDataloggerInterval(0.5).IsCorrect);
            Assert.True(_dpg.SetDataLoggerType(DataLoggerType.PressureTemperature).IsCorrect);
            Assert.True(_dpg.SetDataloggerState(OpenCloseState.Open).IsCorrect);
            // About 1200 ms of logging at that interval yields the three or four records accepted
            // below.
            Thread.Sleep(1200);
            Assert.True(_dpg.SetDataloggerState(OpenCloseState.Close).IsCorrect);

            DataloggerFileInfo logger = _dpg.GetDataloggerInfo().Result;
            // Three files lie between the start and end index, and the one at LoggerEndIndex - 1
            // is the one just recorded.
            Assert.Equal(3, logger.LoggerEndIndex - logger.LoggerStartIndex);
            DataloggerFileInfo file = _dpg.GetDataLoggerFileInfo(logger.LoggerEndIndex - 1);
            Assert.Equal(DataLoggerType.PressureTemperature, file.ContentType);
            Assert.Equal(500.0, file.LoggerInterval);
            Assert.InRange(file.DataCounts, 3, 4);
            // Each PressureTemperature record takes 8 bytes: a 4-byte float pressure, then a
            // 4-byte float temperature, as the reads at offsets 0 and 4 show.
            Assert.Equal(file.DataCounts * 8, file.FileSize);
            // Files lie back to back in device memory, so the new file starts where the previous
            // file's offset plus its size ends.
            Assert.Equal(_dpg.GetDataLoggerFileInfo(logger.LoggerEndIndex - 2).OffsetAddress + _dpg.GetDataLoggerFileSize(logger.LoggerEndIndex - 2).Result, file.OffsetAddress);

            List<byte> bytes = new List<byte>();
            // Reads the file 16 bytes at a time by absolute address. Each answer is Base64 text,
            // and the decoded chunks together must make exactly FileSize bytes.
            for (int address = file.OffsetAddress; address < file.OffsetAddress + file.FileSize; address += 16)
                bytes.AddRange(Convert.FromBase64String(_dpg.GetDataLoggerDataByTerminator(file.FileIndex, address, 16).Result));
            Assert.Equal(file.FileSize, bytes.Count);
            // The first record holds the 500 kPa pressure and a temperature in the same range as
            // the live reading.
            Assert.Equal(500f, BitConverter.ToSingle(bytes.ToArray(), 0));
            Assert.InRange(BitConverter.ToSingle(bytes.ToArray(), 4), 22f, 24f);

            // A wrong password is refused with code -221; the right one clears the logger, after
            // which the end index is 0.
            iResponse refused = _dpg.ClearDataLogger("000000");
            Assert.False(refused.IsCorrect);
            Assert.Equal("-221", refused.ErrorCode.Code);
            Assert.True(_dpg.ClearDataLogger("123456").IsCorrect);
            Assert.Equal(0, _dpg.GetDataloggerInfo().Result.LoggerEndIndex);
        }

        [Fact]
        public void AnAlarmOutsideTheRangeIsRefusedAndTheOldOneStays()
        {
            // A lower bound above the upper one is refused with code -222. The alarm read
            // afterwards still shows the simulator's starting lower bound of -100.
            iResponse response = _dpg.SetAlarmData(new PressureAlarm { AlarmState = OpenCloseState.On, AlarmRange = new PressureRange(5, 1, PressureUnit.bar) });
            Assert.False(response.IsCorrect);
            Assert.Equal("-222", response.ErrorCode.Code);
            Assert.Equal(-100.0, _dpg.GetAlarmData().Result.AlarmRange.LowerValue, 6);
        }

        [Fact]
        public void ACustomUnitReadsInItsCoefficient()
        {
            // SetCustomeUnits takes the current list plus the new entry. The unit -1 refers to
            // code 1133, which is kPa, with coefficient 2.
            Assert.True(_dpg.SetCustomeUnits(_dpg.GetCustomeUnits().Result, new CustomUnitStruct { CustomeUnitID = -1, CustomeUnitName = "CUSTOM", CustomeUnitRefId = 1133, DisplayName = "CUSTOM", Coefficients = 2m }).IsCorrect);
            Assert.True(_dpg.SetPressureSupportUnit(new List<string> { "1133", "-1" }).IsCorrect);
            Assert.Equal(-1, _dpg.GetPressureSupportUnit().Result.Last().Value);
            Assert.True(_dpg.SetPressureUnit("-1").IsCorrect);
            Pressure pressure = _dpg.GetPressureStruct(PressureStructType.PrimaryPressure).Result.Pressure;
            Assert.Equal(-1, pressure.Unit.Value);
            // 500 kPa × 2 gives 1000 in the custom unit, while the range is still reported in kPa.
            Assert.Equal(1000.0, pressure.Value, 6);
            Assert.Equal(PressureUnit.kPa, _dpg.GetPressureRange().Result.Unit);
        }

        /// <summary>The gauge on its serial line: a Telveria601 (DPG4, P26b) through the simulator's pty.</summary>
        [Fact]
        public void ADPG4ModelAnswersOnTheSerialLine()
        {
            string link = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ttyDPG" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // The simulator exposes the device at a temporary link path. The gauge opens that path
            // as a serial port at 9600 baud, 8 data bits, one stop bit and no parity.
            using (InstrumentSimulator simulator = InstrumentSimulator.OnPty(link, "dpg4", "code=P26b", "pressure_kpa=250", "swing_kpa=0"))
            {
                Telveria601 gauge = new Telveria601(link, 9600, 8, StopBits.One, Parity.None);
                try
                {
                    Assert.Equal("DPG4", gauge.GetDevType().Result);
                    PressureStruct reading = gauge.GetPressureStruct(DPG4PressureStructType.PressureTemperature).Result;
                    Assert.Equal(250.0, reading.Pressure.Value, 6);
                    Assert.Equal(PressureUnit.kPa, reading.Pressure.Unit);
                }
                finally
                {
                    // Closing in finally releases the port before the simulator is disposed, even
                    // when an assert fails.
                    gauge.Close();
                }
            }
        }
    }
}
