/*
 * Drives a DPCEX documentor device against a pseudo-terminal simulator, and checks the
 * ErrorCalculator rules against hand-worked figures. xUnit builds a fresh DpcexTests instance for
 * each test, so each test gets its own link, simulator and device, and starts from the simulator's
 * initial records. Dispose closes the device before stopping the simulator. The device tests list,
 * read and delete each kind of record, then list again to confirm the store changed. The
 * calculator tests call the static ErrorCalculator.Initialize with an instrument first, because
 * the expected figures depend on that instrument's input and output ranges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPCEX;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The jobs of 006's DPCEX console (iDPCEX, DPCEXInstrument) through DPCEXBase and DPCEXDocumentorDevice over the
    /// serial port, here the simulator's pseudo-terminal (family dpcex).
    /// </summary>
    public class DpcexTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly DPCEXDocumentorDevice _device;

        public DpcexTests()
        {
            // Eight hex characters of a new Guid make the link name unique, so tests that run at
            // once never share a pseudo-terminal path.
            string link = Path.Combine(Path.GetTempPath(), "ttyDPCEX" + Guid.NewGuid().ToString("N").Substring(0, 8));
            _simulator = InstrumentSimulator.OnPty(link, "dpcex");
            _device = new DPCEXDocumentorDevice(link);
            // A short request timeout keeps the refused reads in the last test from stalling the
            // run.
            _device.Policy.RequestTimeOut = 300;
        }

        public void Dispose()
        {
            _device.Close();
            _simulator.Dispose();
        }

        [Fact]
        public void OpeningReadsCategoryModelSerialVersionAndRange()
        {
            Assert.Equal(CategoryEnum.Documentor, _device.GetCategory().Result);
            Assert.Equal("DPC-EX", _device.GetDevType().Result);
            Assert.Equal("DPCEX2026120001", _device.GetSN());
            Tuple<string, Comm.Data.Common.iVersion> idn = _device.GetDeviceIDN().Result;
            Assert.Equal("DPC-EX", idn.Item1);
            Assert.Equal(new[] { 1, 35, 22 }, new[] { idn.Item2.MajorVersion, idn.Item2.MinorVersion, idn.Item2.BuildNumber });
            Assert.Equal("(-100~2000)kPa", _device.GetPressureRange(PressureModelType.Gauge, RangeType.Full).Result.ToString());
        }

        [Fact]
        public void DataLoggerFilesAreListedReadIntoTimedRowsAndDeleted()
        {
            // The simulator starts with two logger files, and the rest of this test relies on that
            // count.
            Assert.Equal(2, _device.GetFileCount(DataManagerType.DataLogger).Result);
            List<DataLoggerFileInfo> infos = _device.GetDataLoggerFileInfos(0, 2).Result;
            Assert.Equal(new[] { "LOG0001", "LOG0002" }, infos.Select(i => i.UserConfig.RecordFileName));
            Assert.Equal(new[] { "P1", "P2" }, infos[0].ChannelConfig.ConfigItems.Select(c => c.ChannelName));

            DataLoggerStruct data = _device.GetDataLoggerDatas(infos[0]);
            Assert.Equal(40, data.DataLoggerFileData.Count);
            // ChannelTime is compared as the string that DateTime.ToString gives, so both sides
            // are formatted in the machine culture.
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 1, 500).ToString(), data.DataLoggerFileData[3].ChannelTime);
            // The last argument asks for agreement to 3 decimal places, which leaves room for
            // float rounding in the stored samples.
            Assert.Equal(100.0, data.DataLoggerFileData[0].ChnnelDatas[0], 3);
            Assert.Equal(200 + 5 * Math.Sin(1), data.DataLoggerFileData[0].ChnnelDatas[1], 3);
            // Length of file index 0 in bytes: 320 bytes over the 40 rows read above is 8 bytes a
            // row.
            Assert.Equal(320, _device.GetFileDataLength(DataManagerType.DataLogger, 0).Result);

            Assert.True(_device.DeleteFile(DataManagerType.DataLogger, "LOG0001").IsCorrect);
            // Asking for up to 10 infos after one delete still succeeds and returns only the one
            // file left, so a count larger than the store is accepted.
            Assert.Equal("LOG0002", _device.GetDataLoggerFileInfos(0, 10).Result.Single().UserConfig.RecordFileName);
            Assert.True(_device.DeleteAllFile(DataManagerType.DataLogger).IsCorrect);
            Assert.Equal(0, _device.GetFileCount(DataManagerType.DataLogger).Result);
        }

        [Fact]
        public void LeakTestsAreListedReadAndDeleted()
        {
            List<LeakTestFileInfo> infos = _device.GetLeakTestFileInfos(0, 2).Result;
            Assert.Equal("LEAK0002", infos[1].Name);
            LeakTestStruct data = _device.GetLeakTestDatas(infos[0]);
            Assert.Equal(60, data.LeakTestDatas.Count);
            // The leak curve falls 0.02 per sample from 500, so sample 59 is 500 - 1.18 = 498.82.
            Assert.Equal(500 - 0.02 * 59, data.LeakTestDatas[59].ChnnelDatas[0], 3);
            Assert.True(_device.DeleteFile(DataManagerType.LeakTest, "LEAK0001").IsCorrect);
            Assert.Equal(1, _device.GetFileCount(DataManagerType.LeakTest).Result);
        }

        [Fact]
        public void SnapshotsAreListedAndReadAsPictures()
        {
            SnapShotFileInfo info = _device.GetSnapShotFileInfos(0, 2).Result[0];
            Assert.Equal("160", info.Width);
            Bitmap image = (Bitmap)_device.GetDataManagerImage(DataManagerType.Snapshot, info.Name, 160, 120);
            // The expected colour scales 5-, 6- and 5-bit components to 0..255 with integer
            // division, so the bottom-right pixel of the 160x120 picture decodes to (246, 250,
            // 123).
            Assert.Equal(Color.FromArgb(255, 30 * 255 / 31, 62 * 255 / 63, 15 * 255 / 31), image.GetPixel(159, 119));
            Assert.True(_device.DeleteAllFile(DataManagerType.Snapshot).IsCorrect);
            Assert.Empty(_device.GetSnapShotFileInfos(0, 2).Result);
        }

        [Fact]
        public void PsvTestsAreReadIntoTheirPeaksAndSamples()
        {
            PSVTestFileInfo info = _device.GetPSVTestFileInfos(0, 2).Result[0];
            PSVTestStruct data = _device.GetPSVTestDatas(info);
            Assert.Equal("800", data.LeakTestDatas.BlastingPoint);
            Assert.Equal("40", data.LeakTestDatas.BlastingPointTime);
            Assert.Equal(60, data.LeakTestDatas.Datas.Count);
            Assert.Equal(480f, data.LeakTestDatas.Datas[59]);
        }

        [Fact]
        public void AttTestsCarryTheirPointsAndAreDeletedByRecordName()
        {
            ATTTestFileInfo info = _device.GetATTTestFileInfos(0, 2).Result[0];
            Assert.Equal(5, info.NodeData.Count);
            // The first ATT point carries no leakage value, so Leakage is a nullable that stays
            // null there, while the second point reads 0.001.
            Assert.Null(info.NodeData[0].Leakage);
            Assert.Equal(0.001, info.NodeData[1].Leakage.Value, 4);
            Assert.True(_device.DeleteFile(DataManagerType.ATTTestFile, info.RecordFileName).IsCorrect);
            Assert.Equal("ATT0002", _device.GetATTTestFileInfos(0, 2).Result.Single().RecordFileName);
        }

        [Fact]
        public void QuickTestRecordsAreReadAndDeletedByTheirId()
        {
            List<QuickTestFileInfo> infos = _device.GetQuickTestFileInfos(0, 2).Result;
            QuickTestData data = _device.GetQuickTestDatas(infos[1]);
            Assert.Equal(TestOutputType.PressureSwitch, data.Setting.OutputType);
            Assert.Equal(3, data.DataLists.Count);
            Assert.Equal(480.8, data.DataLists[1].Output, 3);
            // Quick-test records are deleted by their ID, not by a file name, and one record
            // remains afterwards.
            Assert.True(_device.DeleteFile(DataManagerType.QuickTestRecord, infos[0].ID).IsCorrect);
            Assert.Equal("QT0002", _device.GetQuickTestFileInfos(0, 2).Result.Single().ID);
        }

        [Fact]
        public void TasksAreListedReadInPartsAndDeletedByGuidAndCategory()
        {
            Assert.Equal(3, _device.GetTaskCount(InstrumentCategory.DPCEX).Result);
            Assert.Equal(1, _device.GetTaskCount(InstrumentCategory.PressureSwitch).Result);
            List<TTask> tasks = _device.GetTaskCatalogList(InstrumentCategory.DPCEX, 0, 3);
            Assert.Equal(new[] { "PT-101", "PS-201", "FT-301" }, tasks.Select(t => t.Name));

            TaskInstrument all = _device.GetTaskInstrumentAll(tasks[0]).Result;
            Assert.Equal(2, all.AsFoudResult.runInfo.loopNum);
            Assert.Equal(1211, all.Instrument.outputRange.Unit);
            // GetTaskInstrumentOnly leaves AsFoudResult null, and GetTaskInstrumentData leaves
            // Instrument null, while GetTaskInstrumentAll fills both.
            Assert.Null(_device.GetTaskInstrumentOnly(tasks[0]).Result.AsFoudResult);
            Assert.Null(_device.GetTaskInstrumentData(tasks[0]).Result.Instrument);

            // The same task id with a first argument of 2 is refused with device code -222, and
            // with 1 it is accepted.
            Assert.Equal("-222", _device.DeleteTaskByGuid(2, new List<string> { tasks[0].Id }).ErrorCode.Code);
            Assert.True(_device.DeleteTaskByGuid(1, new List<string> { tasks[0].Id }).IsCorrect);
            // Two tasks remain after one delete, so the ALL count is three and not the sum of the
            // DPCEX and switch counts.
            Assert.Equal(2, _device.GetTaskCount(InstrumentCategory.ALL).Result);
            Assert.True(_device.DeleteTaskByCategory(InstrumentCategory.DPCEX).IsCorrect);
            Assert.Equal(0, _device.GetTaskCount(InstrumentCategory.ALL).Result);
        }

        [Fact]
        public void AFailedReadCarriesTheDevicesCodeAndLeavesNoStaleError()
        {
            // A read of a file that doesn't exist returns the device's code -256 in the response
            // rather than throwing.
            iResponse<string> block = _device.GetFileData(DataManagerType.DataLogger, "NOPE", 0, 16);
            Assert.False(block.IsCorrect);
            Assert.Equal("-256", block.ErrorCode.Code);
            // GetLeakTestDatas reports the same kind of failure by throwing IOException.
            Assert.Throws<IOException>(() => _device.GetLeakTestDatas(new LeakTestFileInfo { Name = "NOPE" }));
            // This delete succeeds after the two failures above, which shows that no error from
            // them was left pending. Deleting the same file again then fails.
            Assert.True(_device.DeleteFile(DataManagerType.LeakTest, "LEAK0001").IsCorrect);
            Assert.False(_device.DeleteFile(DataManagerType.LeakTest, "LEAK0001").IsCorrect);
        }
    }

    /// <summary>The error rules of DPCEX.ErrorCalculator that the task and quick-test reports rest on.</summary>
    public class DpcexErrorCalculatorTests
    {
        private static TRange Range(float low, float high, int unit)
        {
            // Every range gets 3 decimals; the unit codes are passed through as given.
            return new TRange { lRV = low, uRV = high, Unit = unit, Decimals = 3 };
        }

        private static Instrument Transmitter(TransferFunction function)
        {
            // A transmitter with input 0..1000 and output 4..20 has an output span of 16, and the
            // worked figures below use that span.
            return new Instrument { inputRange = Range(0, 1000, 1133), outputRange = Range(4, 20, 1211), Transformation = function };
        }

        private static TError Tolerances(ErrorCalType calType, params SegmentError[] segments)
        {
            TError error = new TError { CalType = calType };
            error.Errors.AddRange(segments);
            return error;
        }

        private static SegmentError Segment(float lower, float upper, ErrorType type)
        {
            // Every segment has a tolerance of 0.25; only the error form and the bounds differ.
            return new SegmentError { FLower = lower, FUpper = upper, Tolerance = new Tolerance { Value = 0.25f, ErrorType = type } };
        }

        private static TProcessPoints Cycle(float[] ups, float[] downs)
        {
            TProcessPoints cycle = new TProcessPoints();
            float[] inputs = { 0, 500, 1000 };
            for (int i = 0; i < 3; i++)
            {
                cycle.Ups.Add(new TPoint { Input = inputs[i], Output = ups[i] });
                // Downs run in reverse order, so downs[0] pairs with input 1000 and downs[2] with
                // input 0.
                cycle.Downs.Add(new TPoint { Input = inputs[2 - i], Output = downs[i] });
            }
            return cycle;
        }

        [Fact]
        public void PointErrorsFollowTheSegmentsToleranceFormAndTheSideRead()
        {
            // The calculator keeps the instrument passed to Initialize, so each test sets it
            // before calculating.
            Assert.True(ErrorCalculator.Initialize(Transmitter(TransferFunction.Linear)));
            TError error = Tolerances(ErrorCalType.DivideByOutput, Segment(0, 50, ErrorType.RelativeToSpan), Segment(50, 100, ErrorType.Absolute));
            // At 250 the ideal output is 8, and 8.04 is 0.04/16 = 0.25 % of span in the 0..50
            // RelativeToSpan segment.
            Assert.Equal(0.25, ErrorCalculator.CalculateError(error, 250, 3, 8.04, 4).DisplayError, 6);
            // At 750, in the Absolute segment, the reading is 0.04 under the ideal 16:
            // DisplayError keeps the sign and AbsoluteError is the magnitude.
            Assert.Equal(-0.04, ErrorCalculator.CalculateError(error, 750, 3, 15.96, 4).DisplayError, 6);
            Assert.Equal(0.04, ErrorCalculator.CalculateError(error, 750, 3, 15.96, 4).AbsoluteError, 6);
            // 0.0804/16 is 0.5025 %, and the expected 0.5 shows that result rounded.
            Assert.Equal(0.5, ErrorCalculator.CalculateError(error, 500, 0, 12.0804, 2).DisplayError, 6);

            Assert.True(ErrorCalculator.Initialize(Transmitter(TransferFunction.SqrtRoot)));
            TError byInput = Tolerances(ErrorCalType.DivideByInput, Segment(0, 100, ErrorType.RelativeToSpan));
            // With square-root transfer, output 12 is 50 % of output span, which maps back to 25 %
            // of input, or 250. That is 10 above 240, which is 1 % of the 1000 input span.
            Assert.Equal(1.0, ErrorCalculator.CalculateError(byInput, 240, 3, 12, 4).DisplayError, 6);
            // An instrument with no ranges is rejected.
            Assert.False(ErrorCalculator.Initialize(new Instrument()));
        }

        [Fact]
        public void MaximumHysteresisAndZeroSpanErrorsOfATest()
        {
            ErrorCalculator.Initialize(Transmitter(TransferFunction.Linear));
            TError error = Tolerances(ErrorCalType.DivideByOutput, Segment(0, 100, ErrorType.RelativeToSpan));
            List<TProcessPoints> datas = new List<TProcessPoints> { Cycle(new[] { 4.016f, 12f, 20.032f }, new[] { 20.032f, 12.048f, 4f }) };
            // Worst point is the down reading 12.048 at 500: 0.048/16 = 0.3 %.
            Assert.Equal(0.3, ErrorCalculator.CalculateMaxError(error, datas, 3, 3).DisplayError, 3);
            // At 500, up 12 and down 12.048 differ by 0.048, again 0.3 % of span.
            Assert.Equal(0.3, ErrorCalculator.CalculateMaxHysteresis(error, datas, new List<float> { 0, 50, 100 }, 3, 3).DisplayError, 3);
            Tuple<ErrorResult, ErrorResult> zeroSpan = ErrorCalculator.CalculateZeroSpanError(error, datas, 3, 3);
            // Zero error comes from 4.016 at input 0 (0.1 %); span error comes from 20.032 at 1000
            // (0.2 %).
            Assert.Equal(0.1, zeroSpan.Item1.DisplayError, 3);
            Assert.Equal(0.2, zeroSpan.Item2.DisplayError, 3);
        }

        [Fact]
        public void SwitchSetPointRepeatabilityAndDeadBand()
        {
            ErrorCalculator.Initialize(new Instrument { inputRange = Range(0, 1000, 1133), outputRange = Range(0, 1, 0) });
            List<TProcessPoints> cycles = new[] { 501.2f, 500.8f, 501.5f }.Select(a =>
            {
                TProcessPoints c = new TProcessPoints();
                c.Ups.Add(new TPoint { Input = a });
                c.Downs.Add(new TPoint { Input = a - 20 });
                return c;
            }).ToList();
            SwtichErrorResult result = ErrorCalculator.CalculateSwitchSetPointError(new TError(), 500, Range(5, 30, 1133), cycles);
            // The worst set-point is 501.5, which is 1.5 above 500, or 0.15 % of the 1000 input
            // span.
            Assert.Equal(1.5, result.SetpointAbsoluteError, 3);
            Assert.Equal(0.15, result.SetpointErrorOfSpan, 3);
            // Repeatability is the spread 501.5 - 500.8 = 0.7, or 0.07 % of span.
            Assert.Equal(0.07, result.RepeatErrorOfSpan, 3);
            Assert.Equal(20, result.Deadband, 3);
            // Every reset lies 20 below its set-point, which is inside the 5..30 dead-band range,
            // so the dead-band error is 0. With the range 5..15 below, it is 20 - 15 = 5.
            Assert.Equal(0, result.DeadbandError, 3);
            Assert.Equal(5, ErrorCalculator.CalculateSwitchSetPointError(new TError(), 500, Range(5, 15, 1133), cycles).DeadbandError, 3);
            // One trip at 499.5 is 0.5 under 500: -0.05 % of span.
            Assert.Equal(-0.05, ErrorCalculator.CalculateSwitchSinglePointError(new TError(), 500, 499.5f, 480).SetpointErrorOfSpan, 3);
        }
    }
}
