/*
 * Checks that an export fills a workbook from the shipped iDPC2 Task.xls template and protects its
 * sheets as the profile says. Each test instance points XDG_CONFIG_HOME at a fresh temp folder, so
 * the profile written through iProfile stays inside it; Dispose restores the variable and deletes
 * the folder. Export writes values to BaseInfo, replaces the formulas of Certificate1 with their
 * results, saves, and reopens the file with NPOI for inspection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.Crypt;
using NPOI.SS.UserModel;
using Selbera.NPOI.Excel;
using torlaRia.helper;
using torlaRia.Main;
using Xunit;

namespace torlaRiaMain.Tests
{
    /// <summary>006's exports: a workbook filled through iNPOIExcelApplication from a shipped template.</summary>
    public class ExportsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "exports-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Kept so that Dispose can put the variable back.
        /// </summary>
        private readonly string _configBefore = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ExportsTests()
        {
            // The report settings live in the profile of this test's folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configBefore);
            Directory.Delete(_dir, true);
        }

        private static HSSFWorkbook Export(string fileName, List<NPOIValue> values)
        {
            iNPOIExcelApplication excel = new iNPOIExcelApplication(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "en-US", "Templates", "iDPC2", "Task.xls"));
            excel.SetDataByLocation(values, "BaseInfo");
            excel.EvaluateAndOverwriteCells("Certificate1");
            excel.WriteToFile(fileName);
            using (FileStream stream = File.OpenRead(fileName))
                return new HSSFWorkbook(stream);
        }

        [Fact]
        public void Export_fills_the_template_sheets_and_locks_them_with_the_report_password()
        {
            iProfile.SetValue("Globalization", "ProtectExcel", "1", GlobalParameters.ProfileFilePath);
            iProfile.SetValue("Globalization", "ProtectExcelPassword", "s3cret", GlobalParameters.ProfileFilePath);
            // NPOIValue takes a zero-based row then column: (1,1) is B2, (2,1) is B3 and (1,3) is
            // D2, the cells the certificate's formulas point at.
            HSSFWorkbook book = Export(Path.Combine(_dir, "locked.xls"), new List<NPOIValue> { new NPOIValue(1, 1, "DPC-100"), new NPOIValue(2, 1, "DPC2026110001"), new NPOIValue(1, 3, 12.5) });
            ISheet baseInfo = book.GetSheet("BaseInfo");
            ISheet certificate = book.GetSheet("Certificate1");
            Assert.Equal("DPC-100", baseInfo.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal(12.5, baseInfo.GetRow(1).GetCell(3).NumericCellValue);
            // The certificate's formulas (=BaseInfo!B2, B3, D2) are replaced by what they show.
            Assert.Equal(CellType.String, certificate.GetRow(1).GetCell(1).CellType);
            Assert.Equal("DPC-100", certificate.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal("DPC2026110001", certificate.GetRow(2).GetCell(1).StringCellValue);
            Assert.Equal(12.5, certificate.GetRow(1).GetCell(4).NumericCellValue);
            Assert.All(Enumerable.Range(0, book.NumberOfSheets).Select(i => (HSSFSheet)book.GetSheetAt(i)), sheet =>
            {
                Assert.True(sheet.Protect);
                // The stored sheet password is the legacy Excel XOR verifier of the report
                // password, cast to short.
                Assert.Equal((short)CryptoFunctions.CreateXorVerifier1("s3cret"), sheet.Password);
            });

            // The setting is read again at each export: with it off, no sheet of the second file
            // is protected.
            iProfile.SetValue("Globalization", "ProtectExcel", "0", GlobalParameters.ProfileFilePath);
            HSSFWorkbook open = Export(Path.Combine(_dir, "open.xls"), new List<NPOIValue>());
            Assert.All(Enumerable.Range(0, open.NumberOfSheets), i => Assert.False(open.GetSheetAt(i).Protect));
        }
    }
}
