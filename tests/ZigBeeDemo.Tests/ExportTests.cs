/*
 * Checks the log export without a device. Record builds raw DataItem records that share one
 * timestamp. Each becomes an Item against a 0–400 kPa range, and the valid Items' comma-joined
 * lines go to Excel.ExportExcel, whose .xls is reopened with NPOI to check the log and info
 * sheets. A second test writes a chart segment and a bitmap snapshot into a workbook, saves it
 * through ExcelToPDF and checks that the embedded picture is JPEG. Each test instance works in its
 * own temp directory, removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ZigBeeDemo.Data;
using Xunit;

namespace ZigBeeDemo.Tests
{
    /// <summary>
    /// Job 5, export a gauge's log: the downloaded records become Items (Data/Item.cs), their lines go to the
    /// Excel writer (Excel.cs), as the gauge tile's Export does.
    /// </summary>
    public class ExportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "zbexport-" + Guid.NewGuid().ToString("N"));

        public ExportTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Only unit, pressure, temperature and second vary. Year 24 reads back as 2024, and
        /// temperature is in hundredths: 2345 gives "23.5" and -150 gives "-1.5".
        /// </summary>
        private static DataItem Record(byte unit, float pressure, short temperature, byte second)
        {
            return new DataItem() { Interval = 5, Year = 24, Month = 3, Day = 9, Hour = 14, Minute = 30, Second = second, Unit = unit, Pressure = pressure, Temperature = temperature };
        }

        [Fact]
        public void LoggedRecordsExportToAnXlsWithTheGaugeInfo()
        {
            // The download decodes 15-byte records: an 8-byte block header and a 7-byte reading.
            Assert.Equal(15, Marshal.SizeOf(typeof(DataItem)));

            PressureRange range = new PressureRange() { Down = 0, Up = 400, Unit = "kPa" };
            // Unit 10 reads as kPa and 6 as psi, while 99 marks the record invalid.
            Item[] items = new[] { Record(10, 101.3f, 2345, 0), Record(6, 14.7f, -150, 5), Record(99, 1f, 0, 10) }
                .Select(r => new Item(r, range)).ToArray();

            Assert.Equal(new DateTime(2024, 3, 9, 14, 30, 0), items[0].DateTime);
            Assert.Equal("101.30", items[0].Pressure);
            Assert.Equal("kPa", items[0].Unit);
            Assert.Equal("23.5", items[0].Temperature);
            Assert.Equal(5, items[0].Interval);
            Assert.Equal("psi", items[1].Unit);
            // Psi shows three decimals where kPa shows two, because the digits follow the range
            // converted into the shown unit.
            Assert.Equal("14.700", items[1].Pressure);
            Assert.Equal("-1.5", items[1].Temperature);
            Assert.False(items[2].Valid);

            string sep = ",";
            // The invalid record is dropped. Fields go in the order date, pressure, unit,
            // temperature, interval, which becomes sheet columns 0 to 4.
            string[] lines = items.Where(t => t.Valid)
                .Select(item => item.DateTime + sep + item.Pressure + sep + item.Unit + sep + item.Temperature + sep + item.Interval).ToArray();
            Node node = new Node() { MAC = "0A", Code = "DPG1000B400K", RangeString = "(0~400)kPa", VersionInfo = new Version("DPG1V01.07") };
            string file = Path.Combine(dir, "gauge.xls");

            // "℃" is appended to the temperature header, and "Gauge 1" becomes the name on the
            // info sheet.
            new Excel().ExportExcel(file, lines, sep, "℃", node, "Gauge 1");

            using (FileStream stream = File.OpenRead(file))
            {
                HSSFWorkbook book = new HSSFWorkbook(stream);
                ISheet log = book.GetSheet("LogData(0)");
                Assert.Equal("Pressure", log.GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal("Temperature(℃)", log.GetRow(0).GetCell(3).StringCellValue);
                // LastRowNum is zero-based: a header plus two data rows gives 2.
                Assert.Equal(2, log.LastRowNum);
                // Pressure and temperature text come back as numeric cells.
                Assert.Equal(101.3, log.GetRow(1).GetCell(1).NumericCellValue, 6);
                Assert.Equal("kPa", log.GetRow(1).GetCell(2).StringCellValue);
                Assert.Equal(-1.5, log.GetRow(2).GetCell(3).NumericCellValue, 6);
                Assert.Equal(5, log.GetRow(2).GetCell(4).NumericCellValue);
                ISheet info = book.GetSheet("UUTInfo");
                Assert.Equal("Gauge 1", info.GetRow(1).GetCell(1).StringCellValue);
                Assert.Equal("DPG1000B400K", info.GetRow(2).GetCell(1).StringCellValue);
                // The version is shown without the "DPG1" part of "DPG1V01.07".
                Assert.Equal("V01.07", info.GetRow(4).GetCell(1).StringCellValue);
            }
        }

        [Fact]
        public void AChartSegmentExportsWithItsSnapshotAsAJpegPicture()
        {
            // The chart's batch export (ChartPreview) writes each segment with a snapshot of the chart.
            List<PressureData> points = new List<PressureData>() { new PressureData(new DateTime(2024, 3, 9, 14, 30, 0), 101.3f, "kPa", 23.5f, 5, 23.5) };
            HSSFWorkbook workbook = new HSSFWorkbook();
            // The bitmap is disposed after the export, and the picture read back below is still in
            // the workbook.
            using (Bitmap snapShot = new Bitmap(40, 30))
            {
                new Excel().ExportExcel(workbook, "LogData0", points, snapShot, "℃", 2);
            }
            string file = Path.Combine(dir, "chart.xls");
            ExcelToPDF.WriteToExcelOrPDF(workbook, file);

            using (FileStream stream = File.OpenRead(file))
            {
                HSSFPictureData picture = (HSSFPictureData)new HSSFWorkbook(stream).GetAllPictures()[0];
                Assert.Equal("jpeg", picture.SuggestFileExtension());
                // FF D8 is the JPEG start-of-image marker.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture.Data.Take(2).ToArray());
            }
        }
    }
}
