/*
 * Saves spreadsheets as Excel files or as PDF. The PDF route writes a temporary .xls file, reloads
 * it with Aspose.Cells, recalculates formulas and saves under the target name, logging and
 * returning false on any error.
 */
using NPOI.HSSF.UserModel;
using System;
using System.IO;
using System.Threading;
namespace ZigBeeDemo
{
    public class ExcelToPDF
    {
        public static bool XLSConvertToPDF(string sourcePath, string targetPath)
        {
            try
            {
                var helper = new AsposeHelper(sourcePath);
                helper._workbook.CalculateFormula();
                helper.WriteToFile(targetPath);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                return false;
            }       
        }
        public static void WriteToExcelOrPDF(HSSFWorkbook workbook, string fileName)
        {
            Excel excelHelper = new Excel();
            // The match is exact and case-sensitive, so "report.PDF" takes the Excel branch. For
            // "out.pdf" the temporary file is "out.xls" beside it, and it is deleted whether or
            // not conversion succeeded.
            if (Path.GetExtension(fileName).Equals(".pdf"))
            {
                string tempExcel = Path.ChangeExtension(fileName, "xls");
                excelHelper.WriteToExcel(tempExcel, workbook);
                XLSConvertToPDF(tempExcel, fileName);
                Thread.Sleep(100);
                File.Delete(tempExcel);
            }
            else
            {
                excelHelper.WriteToExcel(fileName, workbook);
            }
        }
    }
}
