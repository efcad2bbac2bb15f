/*
 * Drives the gauge classes, their consoles and the statistics helpers against InstrumentSimulator
 * gauges reached over a pseudo-terminal link. Each test makes a simulator with Gauge, which also
 * hands back the link path. It then opens a typed instrument on that link through Open, which
 * fails the test unless the first Update succeeds. Setters are followed by getters, so each value
 * is checked as the gauge returns it. Console tests reach private controls and handlers by name
 * through WindowHelpers, with no user input. The last two tests need no gauge and check the
 * statistics over fixed rows by worked numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.DPCEX;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Devices.DPG2.Data.Enums;
using Selbera.Comm.Devices.DPG2.Data.Structs;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using Selbera.Tests;
using torlaRia.Main;
using torlaRia.Main.Instrument;
using Xunit;
using DPGStatistics = torlaRia.Main.Instrument.iInstrumentApp.IDPG2.StatisticsHelper;
using LoggerStatistics = torlaRia.helper.StatisticsHelper;

namespace torlaRiaMain.Tests
{
    /// <summary>
    /// The DPG2/DPG3/DPG4 jobs through 006's own classes (the scan's probe, iDPG2, iDPG3, the data logger console)
    /// against the simulated gauge on a serial pty, as 006 opens it.
    /// </summary>
    public class DpgConsoleTests
    {
        /// <summary>A simulated gauge on a pty link of its own and the link's path.</summary>
        private static InstrumentSimulator Gauge(string family, out string link, params string[] options)
        {
            // The link gets a fresh name in the temp folder (eight hex characters of a new Guid),
            // so no two gauges of one run share a path.
            link = Path.Combine(Path.GetTempPath(), "ttyDPG" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Every gauge gets swing_kpa=0 after the caller's options, and the assertions below
            // compare readings exactly to six places.
            return InstrumentSimulator.OnPty(link, family, options.Concat(new[] { "swing_kpa=0" }).ToArray());
        }

        /// <summary>
        /// Opens the gauge with the caller's constructor and requires a successful first Update;
        /// the reads of Model, SerialNumber, LRV and URV in the tests come after it.
        /// </summary>
        private static T Open<T>(Func<string, T> create, string link) where T : iInstrument
        {
            T gauge = create(link);
            Assert.True(gauge.Update());
            return gauge;
        }

        [Fact]
        public void TheScanTellsTheGaugesApartByOverAndIdn()
        {
            string link2, link4;
            using (Gauge("dpg2", out link2))
            using (Gauge("dpg4", out link4, "code=P26b"))
            {
                // The probe is a plain iInstrument: PingInstrument(3, ...) reports through its out
                // parameter which class the answering gauge needs. The dpg2 simulator maps to
                // iDPG2, and the dpg4 one with code=P26b maps to iTelveria601. Each probe is
                // disposed before the next one opens.
                Type type;
                using (iInstrument probe = new iInstrument(link2, 9600, Parity.None, 8, StopBits.Two))
                    Assert.True(probe.PingInstrument(3, out type));
                Assert.Equal(typeof(iDPG2), type);
                using (iInstrument probe = new iInstrument(link4, 9600, Parity.None, 8, StopBits.Two))
                    Assert.True(probe.PingInstrument(3, out type));
                Assert.Equal(typeof(iTelveria601), type);
            }
        }

        [Fact]
        public void TheCardAndTheLiveReadingFollowTheUnit()
        {
            string link;
            using (Gauge("dpg2", out link, "pressure_kpa=250", "serial=DPG2-0007"))
            {
                iDPG2 gauge = Open(l => new iDPG2(l, 9600, Parity.None, 8, StopBits.Two), link);
                Assert.Equal(new[] { "DPG2", "DPG2-0007", "DPG V2.0.3.6" }, new[] { gauge.Model, gauge.SerialNumber, gauge.Version.Text });
                // The card's range is read in the default unit, kPa, as the 250 kPa simulator
                // pressure read back as 250 shows.
                Assert.Equal(-100.0, gauge.LRV);
                Assert.Equal(2000.0, gauge.URV);
                Assert.Equal(250.0, gauge.GetPressureStruct(PressureStructType.AllOfThem).Pressure.Value, 6);

                // After the switch the same pressure reads 250 / 100 = 2.5 bar, and the 2000 kPa
                // upper range reads 20 bar.
                Assert.True(gauge.SetCurrentUnit("bar"));
                Selbera.Comm.Devices.DPG2.PressureStruct reading = gauge.GetPressureStruct(PressureStructType.AllOfThem);
                Assert.Equal("bar", reading.Pressure.Unit.Symbol);
                Assert.Equal(2.5, reading.Pressure.Value, 6);
                Assert.Equal(20.0, gauge.GetPressureRange().UpperValue, 6);
                // Only the library's link is closed; the simulator goes when its using block ends.
                gauge.DeviceInstance.Close();
            }
        }

        /// <summary>What the console's Setting button writes, read back as Refresh all reads it.</summary>
        [Fact]
        public void TheConsoleSettingsReadBack()
        {
            string link;
            using (Gauge("dpg2", out link, "pressure_kpa=250"))
            {
                iDPG2 gauge = Open(l => new iDPG2(l, 9600, Parity.None, 8, StopBits.Two), link);
                // & rather than && makes both setters run even if the first returns false. Date
                // and time are set by two calls from one string.
                Assert.True(gauge.SetRTCDate("2027-03-04 05:06:07") & gauge.SetRTCTime("2027-03-04 05:06:07"));
                // Three seconds of tolerance cover the clock running between the set and the read.
                Assert.Equal(new DateTime(2027, 3, 4, 5, 6, 7), gauge.GetRTCTime(), TimeSpan.FromSeconds(3));
                // The keypad lock is written here but not read back.
                Assert.True(gauge.SetDisplayDigit(4) & gauge.SetKeypadLock(true) & gauge.SetBackLight(false));
                Assert.True(gauge.SetPressureRate(new PressureRate { RateMode = RateMode.Limited, RateCounts = 3, RateSeconds = 7 }));
                // The alarm is written in bar; the check below converts its upper limit back: 15
                // bar x 100 = 1500 kPa.
                Assert.True(gauge.SetAlarmData(new PressureAlarm
                {
                    AlarmState = OpenCloseState.Opened,
                    AlarmRange = new PressureRange { LowerValue = 0, UpperValue = 15, Unit = Unit.Parse("bar") }
                }));
                // A 10 kPa tare on the 250 kPa simulator pressure gives 250 - 10 = 240 below.
                Assert.True(gauge.SetTareData(new PressureTare { TareState = OpenCloseState.Opened, TarePressure = new Pressure { Value = 10, Unit = Unit.Parse("kPa") } }));

                Assert.Equal(DisplayDigit.Four, gauge.GetDisplayDigit());
                Assert.Equal(OpenCloseState.Closed, gauge.GetBackLightingState());
                PressureRate rate = gauge.GetPressureRate();
                Assert.Equal(new[] { 3, 7 }, new[] { rate.RateCounts, rate.RateSeconds });
                PressureAlarm alarm = gauge.GetAlarmData();
                Assert.Equal(OpenCloseState.Opened, alarm.AlarmState);
                Assert.Equal(1500.0, PressureConversion.TransferUnit(alarm.AlarmRange.UpperValue, alarm.AlarmRange.Unit.Symbol, "kPa"), 6);
                Assert.Equal(240.0, gauge.GetPressureStruct(PressureStructType.AllOfThem).Pressure.Value, 6);

                // the zero takes the reading before the tare: the tare stays applied
                Assert.True(gauge.SetZeroFunction());
                Assert.True(gauge.ResetPeakData());
                // The zero takes the 250 before the tare, so the reading becomes 250 - 250 - 10 =
                // -10. The peak was reset after the zero, so its upper value is the same -10.
                Assert.Equal(-10.0, gauge.GetPressureStruct(PressureStructType.AllOfThem).Pressure.Value, 6);
                Assert.Equal(-10.0, gauge.GetPeakData().UpperValue, 6);
                gauge.DeviceInstance.Close();
            }
        }

        /// <summary>The console's unit switch shows the gauge's alarm (-100…2000 kPa) in the unit picked: 1 kPa = 0.1450377 psi = 7.50062 mmHg.</summary>
        [Fact]
        public void TheConsoleShowsTheAlarmInTheUnitPicked()
        {
            string link;
            using (Gauge("dpg2", out link))
            {
                iDPG2 gauge = Open(l => new iDPG2(l, 9600, Parity.None, 8, StopBits.Two), link);
                // The console wraps the already opened gauge. Pump runs the message loop after
                // Show until the unit list has been filled.
                using (DPG2InstrumentConsole console = new DPG2InstrumentConsole(gauge))
                {
                    console.Show();
                    ComboBox unit = WindowHelpers.Field<ComboBox>(console, "cbxPressureUnit");
                    WindowHelpers.Pump(() => unit.Items.Count > 0);
                    // Reads both alarm limits from the console's private NumericUpDown fields at
                    // each call, so each unit change is seen afresh.
                    Func<decimal[]> alarm = () => new[] { WindowHelpers.Field<NumericUpDown>(console, "nudAlarmLower").Value, WindowHelpers.Field<NumericUpDown>(console, "nudAlarmUpper").Value };
                    unit.Text = "psi";
                    // -100 kPa x 0.1450377 = -14.50377 and 2000 x 0.1450377 = 290.0754; the limits
                    // are expected at two decimals, as -14.50 and 290.08.
                    Assert.Equal(new[] { -14.50m, 290.08m }, alarm());
                    unit.Text = "mmHg";
                    // -100 x 7.50062 = -750.062 and 2000 x 7.50062 = 15001.24; in mmHg the limits
                    // are expected as whole numbers.
                    Assert.Equal(new[] { -750m, 15001m }, alarm());
                    console.Close();
                }
            }
        }

        /// <summary>The DPG3 settings of its console; an absolute gauge refuses the zero, and the console reports it.</summary>
        [Fact]
        public void TheDpg3SettingsAndARefusedZero()
        {
            string link;
            using (Gauge("dpg3", out link))
            {
                iDPG3 gauge = Open(l => new iDPG3(l, 9600, Parity.None, 8, StopBits.Two), link);
                Assert.True(gauge.SetFilterInfo(new FilterStruct { FilterType = FilterType.FirstOrder, FirstFilterCoefficient = 0.5, SampleQuantity = 10, LogarithmExtremum = 2 }));
                Assert.True(gauge.SetAutoPowerOffTime(new AutoPowerOff { AutoPowerOffState = OpenCloseState.Opened, AutoPowerOffTime = 60 }));
                Assert.True(gauge.SetSubViewDisplayInfo(DPG3SubViewType.Temperature));
                Assert.Equal(FilterType.FirstOrder, gauge.GetFilterInfo().FilterType);
                Assert.Equal(60, gauge.GetAutoPowerOffTime().AutoPowerOffTime); // minutes, 3600 s on the gauge
                Assert.Equal(DPG3SubViewType.Temperature, gauge.GetSubViewDisplayInfo());

                Assert.True(gauge.SetPressureType(PressureType.Absolute));
                Assert.Equal(PressureType.Absolute, gauge.GetPressureType());
                // While the type is absolute the zero is refused. The same call succeeds once the
                // type is set back to Gauge.
                Assert.False(gauge.SetZeroFunction());
                Assert.True(gauge.SetPressureType(PressureType.Gauge));
                Assert.True(gauge.SetZeroFunction());
                gauge.DeviceInstance.Close();
            }
        }

        /// <summary>
        /// User calibration goes through the gauge's own serial port (iSerialPort), beside the library's link:
        /// saved points correct the reading, a cancelled calibration keeps it, reset brings the factory one back.
        /// </summary>
        [Fact]
        public void UserCalibrationSavesCancelsAndResets()
        {
            string link;
            using (Gauge("dpg2", out link, "pressure_kpa=250"))
            {
                iDPG2 gauge = Open(l => new iDPG2(l, 9600, Parity.None, 8, StopBits.Two), link);
                // Reads the primary pressure afresh at each call, so it shows the calibration in
                // force at that moment.
                Func<double> reading = () => gauge.GetPressureStruct(PressureStructType.PrimaryPressure).Pressure.Value;
                Assert.True(gauge.CalibratioinStart());
                Assert.True(gauge.CalibrationSetValue(CalibrationPointMode.Z, -100));
                Assert.True(gauge.CalibrationSetValue(CalibrationPointMode.F, 2000));
                // Once saved, the reading undoes the sensor's gain and offset noted below: (250 -
                // 0.3) / 1.002 ≈ 249.2016.
                Assert.True(gauge.CalibrationEnd(true));
                // the simulated sensor reads an applied standard p as p x 1.002 + 0.3 kPa
                Assert.Equal((250 - 0.3) / 1.002, reading(), 6);
                // GetCalDataState reports the stored user calibration here; the console test below
                // expects false after a cancel.
                Assert.True(gauge.GetCalDataState());

                Assert.True(gauge.CalibratioinStart());
                Assert.True(gauge.CalibrationSetValue(CalibrationPointMode.Z, 0));
                // End(false) drops the Z point at 0, and the reading stays at the saved 249.2016.
                Assert.True(gauge.CalibrationEnd(false));
                Assert.Equal((250 - 0.3) / 1.002, reading(), 6);

                // Reset brings back the factory calibration, so the reading is the simulator's raw
                // 250.
                Assert.True(gauge.CalibrationReset());
                Assert.Equal(250.0, reading(), 6);
                // Both the library's link and the gauge's own serial port are closed.
                gauge.DeviceInstance.Close();
                gauge.Close();
            }
        }

        /// <summary>Cancel in the calibration consoles of DPG2, DPG3 and the legacy DPG, after Start and the Z and F points, keeps the factory calibration.</summary>
        [Fact]
        public void TheCalibrationConsolesCancelDiscardsThePoints()
        {
            string link2, link3, link;
            using (Gauge("dpg2", out link2))
            using (Gauge("dpg3", out link3))
            using (Gauge("dpg", out link))
            {
                iDPG2 dpg2 = Open(l => new iDPG2(l, 9600, Parity.None, 8, StopBits.Two), link2);
                iDPG3 dpg3 = Open(l => new iDPG3(l, 9600, Parity.None, 8, StopBits.Two), link3);
                iDPG dpg = Open(l => new iDPG(l, 9600, Parity.None, 8, StopBits.Two), link);
                // Each console is created but never shown. WindowHelpers.Call invokes its private
                // click handlers in the order Start, record Z, record F, cancel, with the console
                // as sender. The consoles are disposed one after another.
                foreach (Form console in new Form[] { new DPG2CalibrationSettings(dpg2), new DPG3CalibrationSettings(dpg3), new CalibrationSettings(dpg) })
                    using (console)
                        foreach (string button in new[] { "btnStart", "btnRecordZ", "btnRecordF", "btnCancelCalibration" })
                            WindowHelpers.Call(console, button + "_Click", console, EventArgs.Empty);
                // None of the three consoles leaves a stored user calibration.
                Assert.False(dpg2.GetCalDataState());
                Assert.False(dpg3.GetCalDataState());
                Assert.False(dpg.GetCalDataState());
                // The legacy iDPG is closed with Close alone; the other two are closed on both
                // links.
                dpg2.DeviceInstance.Close();
                dpg3.DeviceInstance.Close();
                dpg2.Close();
                dpg3.Close();
                dpg.Close();
            }
        }

        /// <summary>
        /// Logging through iDPG3, then the data logger console reads the file all through (by memory address) and
        /// builds the chart's points from its rows; delete all wants the gauge's password.
        /// </summary>
        [Fact]
        public void DataLoggingReadAllChartAndDeleteAll()
        {
            string link;
            using (Gauge("dpg3", out link, "pressure_kpa=300"))
            {
                iDPG3 gauge = Open(l => new iDPG3(l, 9600, Parity.None, 8, StopBits.Two), link);
                // The file count before logging is the index the new file gets, so after logging
                // the list has files + 1 entries.
                int files = gauge.GetFileCount();
                // & runs both setters even if the first fails.
                Assert.True(gauge.SetLoggingInterval(0.5) & gauge.SetDataloggerType(DataLoggerType.PressureTemperature));
                Assert.True(gauge.SetLogging(OpenCloseState.Open));
                // Polls the new file's record count until at least three rows have been logged.
                InstrumentSimulator.WaitFor(() => gauge.GetDataloggerFileInfo(files).DataCounts, n => n >= 3);
                Assert.True(gauge.SetLogging(OpenCloseState.Close));
                // Read after logging stops, so DataCounts is final for the row and point counts
                // below.
                DataloggerFileInfo file = gauge.GetDataloggerFileInfo(files);

                using (iDPG3Instrument console = new iDPG3Instrument(gauge))
                {
                    // Reading Handle creates the console's window handle without showing it; the
                    // private methods below are then called on that console.
                    Assert.NotEqual(IntPtr.Zero, console.Handle);
                    WindowHelpers.Call(console, "RefreshLogInfo");
                    Assert.Equal(files + 1, WindowHelpers.Field<ListView>(console, "lstLoggerInfo").Items.Count);
                    // RefreshLogData reads the whole file and fills listviewItems with one row per
                    // record. GetPointList then turns those rows into chart points.
                    Assert.True((bool)WindowHelpers.Call(console, "RefreshLogData", file));
                    Assert.Equal(file.DataCounts, WindowHelpers.Field<List<ReplaceListViewItem>>(console, "listviewItems").Count);
                    List<PressureData> points = (List<PressureData>)WindowHelpers.Call(console, "GetPointList");
                    Assert.Equal(file.DataCounts, points.Count);
                    // Each point carries the 300 kPa set on the simulator and a temperature
                    // between 22 and 24.
                    Assert.All(points, p => Assert.Equal(300.0, p.Pressure, 3));
                    Assert.All(points, p => Assert.InRange(p.Temperature, 22f, 24f));
                    Assert.True(points.Last().DateTime > points.First().DateTime);
                }

                // A wrong password leaves every file in place; the gauge's password clears them
                // down to zero.
                Assert.False(gauge.ClearDatalogger("000000"));
                Assert.Equal(files + 1, gauge.GetFileCount());
                Assert.True(gauge.ClearDatalogger("123456"));
                Assert.Equal(0, gauge.GetFileCount());
                gauge.DeviceInstance.Close();
            }
        }

        /// <summary>The DPG2 logger console's Export offers the file named after the session's start on the 24-hour clock.</summary>
        [Fact]
        public void TheDpg2LoggingExportIsNamedAfterTheSessionStart()
        {
            string link;
            using (Gauge("dpg2", out link))
            {
                iDPG2 gauge = Open(l => new iDPG2(l, 9600, Parity.None, 8, StopBits.Two), link);
                // Clearing first leaves the session logged here as the only one, which Pump waits
                // to see selected in the list.
                Assert.True(gauge.ClearDatalogger("123456"));
                Assert.True(gauge.SetRTCDate("2027-03-04 14:05:09") & gauge.SetRTCTime("2027-03-04 14:05:09"));
                // Open followed by Close logs a session that starts at the clock time just set.
                Assert.True(gauge.SetLogging(OpenCloseState.Open) & gauge.SetLogging(OpenCloseState.Close));
                using (iDPG2Instrument console = new iDPG2Instrument(gauge))
                {
                    console.Show();
                    WindowHelpers.Pump(() => WindowHelpers.Field<ListView>(console, "lstLoggerInfo").SelectedItems.Count == 1);
                    string name = null;
                    // Answer runs the Export handler and, in the save dialog it opens, reads the
                    // offered file name before pressing Cancel.
                    WindowHelpers.Answer(() => WindowHelpers.Call(console, "btnExport_Click", console, EventArgs.Empty), "Cancel",
                        (Action<Form>)(dialog => name = WindowHelpers.FileName(dialog).Text));
                    // The asserted piece is the set date followed by hour 14; a 12-hour clock
                    // would put 02 there. Only the first minute digit is asserted, because logging
                    // starts seconds after the clock is set.
                    Assert.Contains("_20270304140", name);
                    console.Close();
                }
            }
        }

        /// <summary>The data logger export's statistics over the rows: "-----" cells are no values, the deviation is the population's.</summary>
        [Fact]
        public void TheExportStatisticsOverTheRows()
        {
            // Eight rows of index, time t0 to t7, pressure, a column holding only "-----", and a
            // column of "23" with "-----" in row 2.
            List<ReplaceListViewItem> rows = new[] { "2", "4", "4", "4", "5", "5", "7", "9" }
                .Select((p, i) => new ReplaceListViewItem(new[] { (i + 1).ToString(), "t" + i, p, "-----", i == 2 ? "-----" : "23" })).ToList();
            // Max 9 is in row t7 and min 2 in row t0. The mean is 40 / 8 = 5. The squared
            // deviations 9,1,1,1,0,0,4,16 sum to 32; 32 / 8 = 4, whose root is 2, the population
            // deviation.
            Assert.Equal("t7", DPGStatistics.GetMaxAtIndex(rows, 2)[1]);
            Assert.Equal("t0", DPGStatistics.GetMinAtIndex(rows, 2)[1]);
            Assert.Equal(5.0, DPGStatistics.GetAvgAtIndex(rows, 2), 9);
            Assert.Equal(2.0, DPGStatistics.GetCalculateStandardDeviation(rows, 2), 9);
            // On column 4, GetArrayIndex keeps the seven rows that hold a value.
            Assert.Equal(7, DPGStatistics.GetArrayIndex(rows, 4).Count);
            // Over a column with no value the result's time slot is null.
            Assert.Null(DPGStatistics.GetMaxAtIndex(rows, 3)[1]);
        }

        /// <summary>The logger statistics on DataLoggerFileData rows: the first extreme's time wins, the deviation is the population's, to 5 places.</summary>
        [Fact]
        public void TheLoggerStatisticsOverAChannel()
        {
            // Channel 1 holds 1, 3, 3, 1, 2; channel 0 is zero in every row.
            List<DataLoggerFileData> rows = new[] { 1.0, 3.0, 3.0, 1.0, 2.0 }
                .Select((v, i) => new DataLoggerFileData { ChannelTime = "t" + i, ChnnelDatas = new List<double> { 0, v } }).ToList();
            // Max 3 is first at t1 and min 1 first at t0, though both occur twice. Peak-to-peak is
            // 3 - 1 = 2 and the mean is 10 / 5 = 2.
            Assert.Equal(3.0, LoggerStatistics.GetMaxValue(rows, 1));
            Assert.Equal("t1", LoggerStatistics.GetMaxValueTime(rows, 1));
            Assert.Equal("t0", LoggerStatistics.GetMinValueTime(rows, 1));
            Assert.Equal(2.0, LoggerStatistics.GetPTP(rows, 1), 9);
            Assert.Equal(2.0, LoggerStatistics.GetAvg(rows, 1), 9);
            // The squared deviations 1,1,1,1,0 sum to 4; 4 / 5 = 0.8, whose root is 0.894427...,
            // which matches to nine places only when rounded to 0.89443.
            Assert.Equal(0.89443, LoggerStatistics.GetCalculateStandardDeviation(rows, 1), 9);
        }
    }
}
