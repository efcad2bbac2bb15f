/*
 * Drives PGC2Device over TCP against a simulator process started with a fixed serial option. xUnit
 * builds a new instance for each test, so every test gets its own simulator and connection, and
 * Dispose tears both down. One test checks identity, version and units. The others list stored
 * leak-test, data-logger, PSV and quick-test records, read each record's samples, and compare them
 * with the summary text of its listing entry; the leak test also reads an image and deletes.
 * Number parses that summary text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.PGC2.PSVTest;
using Selbera.Comm.Devices.PGC2.QuickTest;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The PGC2 jobs of 006 (iPGC2 and its console: identify, list, read, view and delete the stored files) through
    /// PGC2Device against the instrument simulator, reached as 006 reaches a network PGC2 (SocketCommSettings).
    /// </summary>
    public class Pgc2Tests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly PGC2Device _pgc2;

        public Pgc2Tests()
        {
            // The serial option is the value the identity test expects back from GetSerialNumber.
            _simulator = new InstrumentSimulator("pgc2", "serial=PGC2-77");
            _pgc2 = new PGC2Device(new SocketCommSettings(_simulator.Address, _simulator.Port, true));
        }

        public void Dispose()
        {
            // The device connection is closed first, while the simulator process it talks to is
            // still running; the process is killed after.
            _pgc2.Close();
            _simulator.Dispose();
        }

        private static double Number(string text)
        {
            // The summaries carry text with '.' as the decimal point, so parsing is pinned to the
            // invariant culture and does not follow the thread culture.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void IdentityAndRange()
        {
            Assert.True(_pgc2.IsExist());
            Assert.Equal("PGC2", _pgc2.GetDevType().Result);
            Assert.Equal("PGC2-77", _pgc2.GetSerialNumber().Result);
            iVersion version = _pgc2.GetiVersion(VersionType.Application).Result;
            Assert.True(version > new iVersion("PGC-HOST", 0, 0, 4, 10));
            Assert.Equal(700.0, _pgc2.GetPressureRange().Result.UpperValue);
            Assert.Equal("kPa", _pgc2.GetPressureRangeOld(true).Result.Unit.Symbol);
            Assert.Equal("°C", _pgc2.GetDiagnosticBarosensorTemperature().Result.Unit.Symbol);
        }

        /// <summary>Refresh, view (data and image, read block by block as the console does) and delete a leak test.</summary>
        [Fact]
        public void LeakTestIsListedReadAndDeleted()
        {
            Assert.Equal(1, _pgc2.GetFileCount(DataManagerType.LEAKTEST).Result);
            // Asks for one entry starting at index 0; Single fails the test unless exactly one
            // comes back.
            LeakTestFileInfo info = _pgc2.GetLeakTestInfos(0, 1).Result.Single();
            LeakTestStruct leak = _pgc2.GetLeakTestDatas(info);

            // The info's result is that of its samples.
            List<double> pressures = leak.LeakTestData.PressureValue;
            // ActualCount is text in this info type, so it is parsed before it is compared with
            // the number of samples read.
            Assert.Equal(int.Parse(info.ActualCount), pressures.Count);
            Assert.Equal(Number(info.StartP), pressures.First());
            Assert.Equal(Number(info.EndP), pressures.Last());
            Assert.Equal(Number(info.MinP), pressures.Min());
            Assert.Equal(Number(info.MaxP), pressures.Max());
            Assert.True(Number(info.EndP) < Number(info.StartP));
            // Split(')')[1] takes the text between the first ')' and any second one, which must be
            // the unit alone.
            Assert.Equal("kPa", leak.LeakTestHeader.PressureRange.Split(')')[1]);
            Assert.Equal("°C", leak.LeakTestHeader.Temperature.Split(' ')[1]);

            // The image length is asked for first, and the loop then requests it in pieces. Each
            // offset is the count of bytes already read, and each size is capped at 1024. For
            // example, 2500 bytes are read as 1024 at 0, 1024 at 1024 and 452 at 2048.
            int imageLength = _pgc2.GetFileDataLength(DataManagerType.LeakTest, FileType.PressureImageBMP, info.Guid).Result;
            List<byte> image = new List<byte>();
            while (image.Count < imageLength)
                image.AddRange(_pgc2.GetDataManagerImageBuffers(DataManagerType.LeakTest, info.Guid, image.Count, Math.Min(1024, imageLength - image.Count)));
            // Decoding the bytes as an image and checking its width shows that the pieces were
            // joined in order.
            Assert.Equal(160, Image.FromStream(new MemoryStream(image.ToArray())).Width);

            Assert.True(_pgc2.DeleteFile(DataManagerType.LeakTest, info.Guid).IsCorrect);
            Assert.Equal(0, _pgc2.GetFileCount(DataManagerType.LeakTest).Result);
            // Deleting the same Guid again must fail with error code "-256" rather than pass
            // quietly.
            iResponse again = _pgc2.DeleteFile(DataManagerType.LeakTest, info.Guid);
            Assert.False(again.IsCorrect);
            Assert.Equal("-256", again.ErrorCode.Code);
            // Once deleted, reading the record's samples raises IOException instead of returning
            // an empty struct.
            Assert.Throws<IOException>(() => _pgc2.GetLeakTestDatas(info));
        }

        /// <summary>A logger file written with '.' (UTF-8, ',') and one with ',' as decimal symbol (UTF-16, tabs).</summary>
        [Fact]
        public void DataLoggerFilesReadInEitherDecimalSymbol()
        {
            List<DataLoggerFileInfo> infos = _pgc2.GetDataLoggerInfos<DataLoggerFileInfo>(DataManagerType.DataLogger, 0, 5).Result;
            // The infos come back in the order of the '.' file and then the ',' file, and the two
            // reads below index them that way.
            Assert.Equal(new[] { "46", "44" }, infos.Select(i => i.DecimalSymbolIndex));
            DataLoggerStruct dot = _pgc2.GetDataLoggerDatas(infos[0]);
            DataLoggerStruct comma = _pgc2.GetDataLoggerDatas(infos[1]);

            Assert.Equal(20, comma.DataLoggerData.PressureValue.Count);
            // Parsed from different encodings, separators and decimal symbols, the two files must
            // give identical pressure lists.
            Assert.Equal(dot.DataLoggerData.PressureValue, comma.DataLoggerData.PressureValue);
            Assert.Equal(101.325, dot.DataLoggerData.Atmosphere[0]);
            Assert.Equal(20, dot.DataLoggerData.ElectricValue.Count);
            // Only the '.' file has electrical samples; the ',' file yields an empty list, not
            // null.
            Assert.Empty(comma.DataLoggerData.ElectricValue);
            Assert.NotNull(_pgc2.GetDataManagerImage(DataManagerType.DataLogger, infos[1].Guid));
        }

        [Fact]
        public void PsvAndQuickTestRecords()
        {
            PSVTestFileInfo psv = _pgc2.GetDataLoggerInfos<PSVTestFileInfo>(DataManagerType.PSVtest, 0, 1).Result.Single();
            PSVTestStruct psvData = _pgc2.GetPSVTestStruct(psv);
            // In this info type ActualCount is already a number and is compared with the sample
            // count directly.
            Assert.Equal(psv.ActualCount, psvData.PSVTestData.PressureValue.Count);
            Assert.Equal(psv.MaxP, psvData.PSVTestData.PressureValue.Max());

            List<QuickTestFileInfo> quick = _pgc2.GetDataLoggerInfos<QuickTestFileInfo>(DataManagerType.QUICKtest, 0, 2).Result;
            QuickTestStruct transmitter = _pgc2.GetQUICKtestDatas(quick[0]);
            QuickTestStruct pressureSwitch = _pgc2.GetQUICKtestDatas(quick[1]);
            Assert.Equal(5, transmitter.QuickTestData.Input.Count);
            // MaxError is text such as a number followed by '%'. Once the '%' is trimmed, it must
            // equal the largest absolute error to 3 decimal places.
            Assert.Equal(transmitter.QuickTestData.Error.Max(e => Math.Abs(e)), Number(transmitter.QuickTestDUTInfo.QuickTestDUTData.MaxError.TrimEnd('%')), 3);
            Assert.Equal(quick[1].Name, pressureSwitch.QuickTestTaskInfo.QuickTestTaskData.Name);
            // The second quick-test record describes a switch DUT, so it carries a setpoint
            // deviation string instead of an error series.
            Assert.Equal(QuickTestDUTType.Picker, pressureSwitch.QuickTestDUTInfo.QuickTestDUTHeader.Category);
            Assert.Equal("0.467kPa", pressureSwitch.QuickTestDUTInfo.QuickTestDUTData.SetpointDeviation);
        }
    }
}
