/*
 * Runs the library side of the temperature consoles against one simulator per test, each inside a
 * using block so the process is killed when the test ends. The ATC filter test stores four
 * results, then counts and lists them through search conditions and deletes one. The ATC and PCB
 * data-logger tests set a 60 C target and wait. They then pass the device's GetApplicationData*
 * methods as delegates to one shared helper, which checks the single record, its data file and its
 * image, and then deletes it. The RTC test writes a failed DIResult and reads it back field by
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Devices.PCB.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Domain.Thermology;
using Xunit;
using ATCResult = ATC.Documenting.Serialization.DIResults.DIResult;
using ATCResultSearch = Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition.DIResultSearchCandition;
using PCBResultSearch = Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition.DIResultSearchCandition;

namespace Selbera.Tests
{
    /// <summary>
    /// The library side of the jobs of 006's temperature consoles (ATC, PCB, RTC, UTC) against the instrument
    /// simulator: the results the refresh filter keeps, a result read back for its view, delete, and the
    /// controller's data logger (records, data file, image, delete).
    /// </summary>
    public class TemperatureConsoleTests
    {
        /// <summary>The console's data-logger job through GetApplicationData*: the records of "CONTrolcurve" as JSON,
        /// each record's data file (tab-separated) and image read by length then content, and delete.</summary>
        private static void ReadsAndDeletesTheControlCurve(Func<string, iResponse<int>> count, Func<string, int, iResponse<string>> record,
            Func<string, iResponse<int>> length, Func<string, int, int, iResponse<Selbera.Comm.Devices.PCB.Data.Sensor>> data,
            Func<string, string, iResponse> delete)
        {
            // The helper needs exactly one "CONTrolcurve" record, so it must run right after the
            // target that created it.
            Assert.Equal(1, count("CONTrolcurve").Result);
            // The record at index 0 comes back as a JSON string that carries the name, start time,
            // file paths and Guid used below.
            JObject info = JObject.Parse(record("CONTrolcurve", 0).Result);
            Assert.Equal("Curve 1", (string)info["Name"]);
            // A start time within a minute of now shows that the record came from this test's
            // target and not from data stored earlier.
            Assert.InRange(((DateTime)info["StartTime"]), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            // The file length is asked for first, then the whole file is read in one call from
            // offset 0.
            int size = length((string)info["DataFilePath"]).Result;
            // The content comes back Base64-encoded in SensorBase64. It is decoded to UTF-8 text
            // and split on CRLF, and empty entries are dropped, so a trailing line break adds no
            // row.
            string[] lines = Encoding.UTF8.GetString(Convert.FromBase64String(data((string)info["DataFilePath"], 0, size).Result.SensorBase64))
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("Time(s)\tSetPoint(C)\tTemperature(C)", lines[0]);
            // The last row is split on tabs with empty entries removed and parsed invariantly.
            // Index 1 is the set point and index 2 the temperature.
            double[] last = lines.Last().Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(60, last[1], 3);
            // Between 59 and 60, the last reading has come close to the 60 C set point without
            // passing it.
            Assert.InRange(last[2], 59.0, 60.0);
            // The first data row must start near 23 C; a row taken before the target moved would
            // show that.
            Assert.InRange(double.Parse(lines[1].Split('\t')[2], System.Globalization.CultureInfo.InvariantCulture), 22.9, 23.1);

            int imageSize = length((string)info["DataImagePath"]).Result;
            byte[] image = Convert.FromBase64String(data((string)info["DataImagePath"], 0, imageSize).Result.SensorBase64);
            // The image is read the same way, and its first four bytes must match the PNG
            // signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());

            // Deletion is by the Guid from the JSON, and the count then falls back to 0.
            Assert.True(delete("CONTrolcurve", (string)info["Guid"]).IsCorrect);
            Assert.Equal(0, count("CONTrolcurve").Result);
        }

        private static void WaitForTheCurve()
        {
            // The 1.2 s pause gives the simulator time to log the curve. Both data-logger tests
            // rely on it for the final row to reach the 59–60 range.
            Thread.Sleep(1200);
        }

        [Fact]
        public void AtcRefreshFilterKeepsTheCategoriesTheExecutionRangeAndTheLatest()
        {
            using (InstrumentSimulator simulator = new InstrumentSimulator("atc"))
            {
                ATCDevice atc = new ATCDevice(simulator.Address, simulator.Port);
                // The scan keeps an ATC whose application is 1.0.0.16 or later (iATC.IsVersionOver0016).
                Selbera.Comm.Data.Common.iVersion application = atc.GetiVersion_Application().Result;
                // Rebuilding the four parts as System.Version makes the comparison value equality,
                // here against 1.0.0.18.
                Assert.Equal(new Version(1, 0, 0, 18), new Version(application.MajorVersion, application.MinorVersion, application.BuildNumber, application.Revision));
                // The four results are built so that each filter rule decides one of them. The
                // first RTD lies exactly on the exclusive start and drops out. The Switch lies
                // inside the range and stays. The second RTD lies exactly on the inclusive end and
                // stays. The TC is dropped by category.
                Guid[] ids = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
                var results = new[] {
                    new { Id = ids[0], Category = InstrumentCategory.RTD, At = new DateTime(2024, 5, 1, 10, 0, 0) },
                    new { Id = ids[1], Category = InstrumentCategory.Switch, At = new DateTime(2024, 5, 2, 9, 0, 0) },
                    new { Id = ids[2], Category = InstrumentCategory.RTD, At = new DateTime(2024, 5, 3, 0, 0, 0) },
                    new { Id = ids[3], Category = InstrumentCategory.TC, At = new DateTime(2024, 5, 2, 12, 0, 0) } };
                foreach (var r in results)
                {
                    Assert.True(atc.AddResult(new ATCResult { Id = r.Id, Category = r.Category, ExecuteDateTime = r.At, DUTName = "DUT" }).IsCorrect);
                }

                // The start is exclusive and the end inclusive; the newest comes first.
                ATCResultSearch condition = new ATCResultSearch
                {
                    DeviceCategory = new List<int> { (int)InstrumentCategory.RTD, (int)InstrumentCategory.Switch },
                    ExecutedStartTime = new DateTime(2024, 5, 1, 10, 0, 0),
                    ExecutedEndTime = new DateTime(2024, 5, 3, 0, 0, 0)
                };
                int found = atc.GetResultCount(condition).Result;
                // The count is taken first and used as the page size, so the headers list every
                // match; the expected order is the second RTD and then the Switch, newest first.
                Assert.Equal(new[] { ids[2], ids[1] }, atc.GetResultHeaders(condition, 0, found).Result.Select(r => r.Id));
                // With LatestCount at 1, only the newest match, the second RTD, is kept.
                condition.LatestCount = 1;
                Assert.Equal(new[] { ids[2] }, atc.GetResultHeaders(condition, 0, atc.GetResultCount(condition).Result).Result.Select(r => r.Id));

                // DeleteResults takes ids as strings.
                Assert.True(atc.DeleteResults(new[] { ids[2].ToString() }).IsCorrect);
                condition.LatestCount = -1;
                // With the second RTD deleted, only the Switch result still matches.
                Assert.Equal(1, atc.GetResultCount(condition).Result);
                atc.Close();
            }
        }

        [Fact]
        public void AtcDataLoggerRecordsTheControlCurveOfATarget()
        {
            // The tau option goes to the atc simulator; the PCB data-logger test starts its
            // simulator without options.
            using (InstrumentSimulator simulator = new InstrumentSimulator("atc", "tau=0.1"))
            {
                ATCDevice atc = new ATCDevice(simulator.Address, simulator.Port);
                // The count is zero before the target is set, so the record the helper finds was
                // created by this test.
                Assert.Equal(0, atc.GetApplicationDataCount("CONTrolcurve").Result);
                Assert.True(atc.SetTargetTemperature(new Temperature(60, TemperatureUnit.C)).IsCorrect);
                WaitForTheCurve();
                // Method groups convert to the helper's delegate types, so the same checks run for
                // ATC and PCB.
                ReadsAndDeletesTheControlCurve(atc.GetApplicationDataCount, atc.GetApplicationData, atc.GetApplicationDataLength,
                    atc.GetApplicationDatas, atc.DelApplicationData);
                atc.Close();
            }
        }

        [Fact]
        public void PcbDataLoggerRecordsTheControlCurveOfATarget()
        {
            using (InstrumentSimulator simulator = new InstrumentSimulator("pcb"))
            {
                PCB pcb = new PCB(simulator.Address, simulator.Port);
                Assert.True(pcb.SetTargetTemperature(new Temperature(60, TemperatureUnit.C)).IsCorrect);
                WaitForTheCurve();
                ReadsAndDeletesTheControlCurve(pcb.GetApplicationDataCount, pcb.GetApplicationData, pcb.GetApplicationDataLength,
                    pcb.GetApplicationDatas, pcb.DelApplicationData);
                pcb.Close();
            }
        }

        /// <summary>
        /// A failed result of a digital thermometer with an analog output: the pass/fail filter finds it, and it
        /// comes back with what the console's view and export compute from: the instrument subtype and its
        /// tolerance, the process points (set value, reading, direction) and the switch's contact points.
        /// </summary>
        [Fact]
        public void RtcResultComesBackWithItsPointsToleranceAndContacts()
        {
            using (InstrumentSimulator simulator = new InstrumentSimulator("rtc"))
            {
                RTC rtc = new RTC(simulator.Address, simulator.Port);
                Guid id = Guid.NewGuid();
                // The DUT has both an analog output and an error tolerance, so the round trip must
                // keep the subtype-only fields, not just the base instrument.
                DIInstrumentDigitGauge dut = new DIInstrumentDigitGauge
                {
                    Category = InstrumentCategory.DigitalThermometer,
                    InputInfo = new DIRange { Lrv = 0, Urv = 100 },
                    OutputInfo = new DIRange { Lrv = 0, Urv = 100 },
                    IsOutEnable = true,
                    AnalogOutputInfo = new DIRange { Lrv = 4, Urv = 20 },
                    ErrorDataInfo = new DITErrorDataInfo { ResultErrorType = ErrorType.RELATIVETOSPAN, ErrorTolerances = new DITErrorTolerances { MaxIndicationTolerance = 0.5 } }
                };
                // Two process points at set value 50, one UP and one DOWN, and two contact points
                // at 80, one Open and one Closed; the readback checks their order and values.
                DIResult result = new DIResult
                {
                    Id = id, IsPassed = false, Category = InstrumentCategory.DigitalThermometer, DUTName = "TI-01", ExecuteDateTime = DateTime.Now,
                    DUTInstrument = dut,
                    ResultData = new DIResultData
                    {
                        ProcessResultPointLists = new List<DIProcessResultPointList> { new DIProcessResultPointList { ResultPoints = new List<DIProcessResultPoint> {
                            new DIProcessResultPoint { SetValue = 50, InputValue = 50.02, OutputValue = 50.6, ProcessDirection = ProcessDirection.UP },
                            new DIProcessResultPoint { SetValue = 50, InputValue = 49.98, OutputValue = 50.1, ProcessDirection = ProcessDirection.DOWN, RepeatIndex = 0 } } } },
                        ContactResultPointLists = new List<DIContactResultPointList> { new DIContactResultPointList { ResultPoints = new List<DIContactResultPoint> {
                            new DIContactResultPoint { SetValue = 80, SWState = SwitchStatus.Open, ActionValue = 80.4 },
                            new DIContactResultPoint { SetValue = 80, SWState = SwitchStatus.Closed, ActionValue = 79.7 } } } }
                    }
                };
                Assert.True(rtc.AddResult(result).IsCorrect);

                // Both pass/fail filters are checked, so a filter that ignores IsPassed would give
                // 1 for both.
                Assert.Equal(1, rtc.GetResultCount(new PCBResultSearch { IsPassed = false }).Result);
                Assert.Equal(0, rtc.GetResultCount(new PCBResultSearch { IsPassed = true }).Result);

                DIResult read = rtc.GetResult(id.ToString()).Result;
                // Assert.IsType fails unless the stored subtype comes back, and returns it already
                // cast.
                DIInstrumentDigitGauge gauge = Assert.IsType<DIInstrumentDigitGauge>(read.DUTInstrument);
                Assert.True(gauge.IsOutEnable);
                Assert.Equal(20, gauge.AnalogOutputInfo.Urv);
                Assert.Equal(0.5, gauge.ErrorDataInfo.ErrorTolerances.MaxIndicationTolerance);
                List<DIProcessResultPoint> points = read.ResultData.ProcessResultPointLists[0].ResultPoints;
                Assert.Equal("UP,DOWN", string.Join(",", points.Select(p => p.ProcessDirection)));
                // The explicit double type argument makes xUnit compare the sequences element by
                // element.
                Assert.Equal<double>(new[] { 50.6, 50.1 }, points.Select(p => p.OutputValue));
                List<DIContactResultPoint> contacts = read.ResultData.ContactResultPointLists[0].ResultPoints;
                Assert.Equal("Open,Closed", string.Join(",", contacts.Select(c => c.SWState)));
                Assert.Equal<double>(new[] { 80.4, 79.7 }, contacts.Select(c => c.ActionValue));
                rtc.Close();
            }
        }
    }
}
