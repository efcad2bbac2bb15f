/*
 * Each test builds a small workbook with NPOI's XSSFWorkbook, writes it to a uniquely named
 * temporary .xlsx, opens that file with NPOIExcelApplication, runs one of its operations, and
 * reads the outcome back through its Workbook property. The finally block deletes the file whether
 * the assertions pass or fail. The tests check both the value and the cell type, so a formula that
 * was evaluated but left as a formula, or a number stored as text, fails them.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Selbera.NPOI.Excel;
using Xunit;

namespace Selbera.Tests
{
    public class NPOIExcelTests
    {
        /// <summary>
        /// Formulas that read other formulas, evaluated many times in one run: NPOI's evaluation cache
        /// must take Mono's negative hash codes (NPOI 2.4.1 threw IndexOutOfRangeException there).
        /// </summary>
        [Fact]
        public void EvaluateAndOverwriteCellsPutsTheFormulaResultsInTheCells()
        {
            // The Guid in the name keeps a file left over from an earlier run from clashing with
            // this one.
            string file = Path.Combine(Path.GetTempPath(), "evaluate-" + Guid.NewGuid() + ".xlsx");
            try
            {
                IWorkbook book = new XSSFWorkbook();
                IRow row = book.CreateSheet("Data").CreateRow(0);
                row.CreateCell(0).SetCellValue(2);
                // The formulas chain, so later ones depend on earlier results: A1=2, B1=2*3=6,
                // C1=6+1=7.
                row.CreateCell(1).SetCellFormula("A1*3");
                row.CreateCell(2).SetCellFormula("B1+1");
                // D1 sums a constant and two formula cells: 2+6+7=15.
                row.CreateCell(3).SetCellFormula("SUM(A1:C1)");
                // Concatenating with text gives a string result: 15/6=2.5 becomes "2.5 x".
                row.CreateCell(4).SetCellFormula("D1/B1&\" x\"");
                using (FileStream fs = File.Create(file))
                    book.Write(fs);

                // Each pass opens a new NPOIExcelApplication on the file, so the same evaluation
                // is repeated forty times in one process.
                for (int i = 0; i < 40; i++)
                {
                    NPOIExcelApplication excel = new NPOIExcelApplication(file);
                    excel.EvaluateAndOverwriteCells("Data");
                    IRow result = excel.Workbook.GetSheet("Data").GetRow(0);
                    // A cell still holding a formula would report CellType.Formula, so this shows
                    // the formula was replaced by its value.
                    Assert.Equal(CellType.Numeric, result.GetCell(3).CellType);
                    Assert.Equal(new double[] { 6, 7, 15 }, new[] { result.GetCell(1).NumericCellValue, result.GetCell(2).NumericCellValue, result.GetCell(3).NumericCellValue });
                    Assert.Equal("2.5 x", result.GetCell(4).StringCellValue);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Double and decimal values are written as numeric cells, by position and by placeholder.
        /// </summary>
        [Fact]
        public void SetDataAndSetDictionaryDataWriteFloatingPointNumbers()
        {
            string file = Path.Combine(Path.GetTempPath(), "setdata-" + Guid.NewGuid() + ".xlsx");
            try
            {
                IWorkbook book = new XSSFWorkbook();
                // A1 holds the placeholder text; its dictionary key below is the name without the
                // surrounding hashes.
                book.CreateSheet("Data").CreateRow(0).CreateCell(0).SetCellValue("#Temp#");
                using (FileStream fs = File.Create(file))
                    book.Write(fs);

                NPOIExcelApplication excel = new NPOIExcelApplication(file);
                // The arguments are row then column, as the assertions show: 12.5 goes to A2 and
                // the decimal 0.25m goes to B2.
                excel.SetData(new System.Collections.Generic.List<NPOIValue> { new NPOIValue(1, 0, 12.5), new NPOIValue(1, 1, 0.25m) }, "Data");
                excel.SetDictionaryData(new System.Collections.Generic.Dictionary<string, NPOIValue> { { "Temp", new NPOIValue(23.4) } }, "Data");
                ISheet sheet = excel.Workbook.GetSheet("Data");
                Assert.Equal(CellType.Numeric, sheet.GetRow(1).GetCell(0).CellType);
                // The order is A1 (the placeholder's new value), then A2 and B2. The decimal comes
                // back as the double 0.25.
                Assert.Equal(new double[] { 23.4, 12.5, 0.25 }, new[] { sheet.GetRow(0).GetCell(0).NumericCellValue, sheet.GetRow(1).GetCell(0).NumericCellValue, sheet.GetRow(1).GetCell(1).NumericCellValue });
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// SetCellBorder gives its cell the borders asked for, leaving a cell of the same style as it was;
        /// SetRowHeight hides rowCount rows from the start row.
        /// </summary>
        [Fact]
        public void SetCellBorderAndSetRowHeightTouchOnlyTheirCellsAndRows()
        {
            string file = Path.Combine(Path.GetTempPath(), "border-" + Guid.NewGuid() + ".xlsx");
            try
            {
                IWorkbook book = new XSSFWorkbook();
                ISheet data = book.CreateSheet("Data");
                // The rows must exist because the assertion below reads GetRow(i).Height, and
                // NPOI's GetRow gives null for a row that was never created.
                for (int i = 0; i < 10; i++)
                    data.CreateRow(i).CreateCell(0).SetCellValue(i);
                using (FileStream fs = File.Create(file))
                    book.Write(fs);

                NPOIExcelApplication excel = new NPOIExcelApplication(file);
                // The four border values are in the order top, bottom, left, right, matching the
                // assertion below.
                excel.SetCellBorder("Data", 0, 0, (short)BorderStyle.Thin, (short)BorderStyle.Medium, (short)BorderStyle.Thin, (short)BorderStyle.Thick);
                // Start row 5 with count 3 covers rows 5, 6 and 7, and rows 4 and 8 on either side
                // must keep their height.
                excel.SetRowHeight("Data", 5, 3);
                ISheet sheet = excel.Workbook.GetSheet("Data");
                ICellStyle style = sheet.GetRow(0).GetCell(0).CellStyle;
                Assert.Equal(new[] { BorderStyle.Thin, BorderStyle.Medium, BorderStyle.Thin, BorderStyle.Thick }, new[] { style.BorderTop, style.BorderBottom, style.BorderLeft, style.BorderRight });
                // Every cell starts with the same default style, so a border here would mean the
                // shared style was edited instead of A1 getting its own.
                Assert.Equal(BorderStyle.None, sheet.GetRow(1).GetCell(0).CellStyle.BorderTop);
                Assert.Equal(new[] { false, true, true, true, false }, new[] { 4, 5, 6, 7, 8 }.Select(i => sheet.GetRow(i).Height == 0));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
