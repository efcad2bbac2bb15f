/*
 * Builds .xls workbooks with NPOI and reads and updates them through the Jet OLE DB provider.
 * ExportExcel writes a log sheet of date, pressure, unit, temperature and interval rows, taken
 * from separator-delimited text or PressureData items, plus an instrument info sheet and an
 * optional snapshot picture. The DataTableToExcel variants load a template workbook from disk only
 * when passed null, so callers chain them by passing the returned workbook back in.
 * GetOrCreateSheet, GetOrCreateRow and GetOrCreateCell let writes fill template cells in place.
 * Nothing reaches disk until WriteToExcel, WriteToFile or WriteToExcelOrPDF is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

using torlaRia.Main.Base;
using torlaRia.Main.Instrument;
using torlaRia.Main;


namespace torlaRia.Excel
{
    public class ADOExcelCreater
    {
        public void ExportExcel(string fileName, string[] contents, string currentInfoListSeparator, string temperatureUnit, iInstrument inst, string customName)
        {
            HSSFWorkbook hssfWorkbook = new HSSFWorkbook();
            ISheet sheet_logData = hssfWorkbook.CreateSheet("LogData");

            ICellStyle cellStyle = hssfWorkbook.CreateCellStyle();
            cellStyle.Alignment = HorizontalAlignment.Center;
            IRow row_logData = sheet_logData.CreateRow(0);
            row_logData.CreateCell(0).SetCellValue("Datetime");
            // Widths are in 1/256 of a character, so these give columns of 20, 10, 8, 17 and 11
            // characters.
            sheet_logData.SetColumnWidth(0, 5 * 1024);
            row_logData.GetCell(0).CellStyle = cellStyle;
            row_logData.CreateCell(1).SetCellValue("Pressure");
            sheet_logData.SetColumnWidth(1, 5 * 512);
            row_logData.GetCell(1).CellStyle = cellStyle;
            row_logData.CreateCell(2).SetCellValue("Unit");
            sheet_logData.SetColumnWidth(2, 4 * 512);
            row_logData.GetCell(2).CellStyle = cellStyle;
            row_logData.CreateCell(3).SetCellValue(string.Format("Temperature({0})", temperatureUnit));
            sheet_logData.SetColumnWidth(3, 17 * 256);
            row_logData.GetCell(3).CellStyle = cellStyle;
            row_logData.CreateCell(4).SetCellValue("Interval(s)");
            sheet_logData.SetColumnWidth(4, 11 * 256);
            row_logData.GetCell(4).CellStyle = cellStyle;
            for (int index = 1; index <= contents.Length; index++)
            {
                // RemoveEmptyEntries drops empty fields, so a blank field shifts the later values
                // one column to the left.
                string[] strArray = contents[index - 1].Split(new string[] { currentInfoListSeparator }, StringSplitOptions.RemoveEmptyEntries);

                // Lines with fewer than five fields are skipped, but rows are indexed by line
                // position, so a skipped line leaves an empty row in the sheet.
                if (strArray.Length < 5)
                {
                    continue;
                }

                IRow row = sheet_logData.CreateRow(index);

                // Fields past the fifth are not written, as there is no column for them.
                for (int i = 0; i < strArray.Length && i < 5; i++)
                {
                    // Columns 0 and 2 stay text, columns 1 and 3 become numbers, and column 4
                    // becomes an integer. Text that does not parse is written as 0.
                    switch (i)
                    {
                        case 0:
                        case 2:
                            row.CreateCell(i).SetCellValue(strArray[i]);
                            break;
                        case 1:
                        case 3:
                            row.CreateCell(i).SetCellValue(StringToDouble(strArray[i]));
                            break;
                        case 4:
                            row.CreateCell(i).SetCellValue(StringToInt(strArray[i]));
                            break;
                    }

                    sheet_logData.GetRow(index).GetCell(i).CellStyle = cellStyle;
                }
            }

            // Adds the UUTInfo sheet before the workbook is saved, so the file always holds both
            // sheets.
            ExportExcel(hssfWorkbook, inst, customName);
            // FileMode.Create truncates any existing file. WriteToExcel does the same.
            FileStream file = new FileStream(fileName, FileMode.Create);
            hssfWorkbook.Write(file);
            file.Close();
        }

        public void ExportExcel(HSSFWorkbook hssfWorkbook, string sheetName, List<PressureData> pointList, System.Drawing.Bitmap snapShot, string temperatureUnit)
        {
            ISheet sheet_logData = hssfWorkbook.CreateSheet(sheetName);

            ICellStyle cellStyle = hssfWorkbook.CreateCellStyle();
            cellStyle.Alignment = HorizontalAlignment.Center;
            IRow row_logData = sheet_logData.CreateRow(0);
            row_logData.CreateCell(0).SetCellValue("Datetime");
            sheet_logData.SetColumnWidth(0, 5 * 1024);
            row_logData.GetCell(0).CellStyle = cellStyle;
            row_logData.CreateCell(1).SetCellValue("Pressure");
            sheet_logData.SetColumnWidth(1, 5 * 512);
            row_logData.GetCell(1).CellStyle = cellStyle;
            row_logData.CreateCell(2).SetCellValue("Unit");
            sheet_logData.SetColumnWidth(2, 4 * 512);
            row_logData.GetCell(2).CellStyle = cellStyle;
            row_logData.CreateCell(3).SetCellValue(string.Format("Temperature({0})", temperatureUnit));
            sheet_logData.SetColumnWidth(3, 17 * 256);
            row_logData.GetCell(3).CellStyle = cellStyle;
            row_logData.CreateCell(4).SetCellValue("Interval(s)");
            sheet_logData.SetColumnWidth(4, 11 * 256);
            row_logData.GetCell(4).CellStyle = cellStyle;
            
            for (int index = 1; index <= pointList.Count; index++)
            {
                IRow row = sheet_logData.CreateRow(index);

                row.CreateCell(0).SetCellValue((pointList[index - 1].DateTime.ToString()));
                row.GetCell(0).CellStyle = cellStyle;
                // Pressure and temperature go through ToString and StringToDouble, so the stored
                // number is rounded to the digits its text form shows.
                row.CreateCell(1).SetCellValue(StringToDouble(pointList[index - 1].Pressure.ToString()));
                row.GetCell(1).CellStyle = cellStyle;
                row.CreateCell(2).SetCellValue(pointList[index - 1].Unit);
                row.GetCell(2).CellStyle = cellStyle;
                row.CreateCell(3).SetCellValue(StringToDouble(pointList[index - 1].Temperature.ToString()));
                row.GetCell(3).CellStyle = cellStyle;
                row.CreateCell(4).SetCellValue(pointList[index - 1].Interval);
                row.GetCell(4).CellStyle = cellStyle;
            }

            MemoryStream ms = new MemoryStream();
            // The bitmap is encoded and registered as JPEG.
            snapShot.Save(ms, ImageFormat.Jpeg);
            byte[] bytes = ms.ToArray();
            int pictureIdx = 0;
            try
            {
                // If AddPicture fails with a FIPS error raised from MD5CryptoServiceProvider,
                // GlobalParameters.FixFIPS is called and the add is tried once more. Any other
                // exception is swallowed and pictureIdx stays 0.
                pictureIdx = hssfWorkbook.AddPicture(bytes, PictureType.JPEG);
            }
            catch (Exception ex)
            {
                if(ex.Message.Contains("FIPS") && ex.StackTrace.Contains("MD5CryptoServiceProvider"))
                {
                    GlobalParameters.FixFIPS();
                    pictureIdx = hssfWorkbook.AddPicture(bytes, PictureType.JPEG);
                }
            }
            
            HSSFPatriarch patriarch = (HSSFPatriarch)sheet_logData.CreateDrawingPatriarch();
            // Anchors the picture from column 5 to column 10 and from row 0 to row 10, beside the
            // data columns. Resize then sets the picture back to its own image size from that
            // top-left corner.
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 300, 200, 5, 0, 10, 10);
            HSSFPicture picture = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            picture.Resize();
        }

        public void ExportExcel(HSSFWorkbook hssfWorkbook, iInstrument inst, string customName)
        {
            // Writes a two-column name/value sheet with the instrument's model, serial number,
            // version and the caller's custom name in rows 1 to 4.
            ISheet sheet_logData = hssfWorkbook.CreateSheet("UUTInfo");
            ICellStyle cellStyle = hssfWorkbook.CreateCellStyle();
            cellStyle.Alignment = HorizontalAlignment.Center;
            IRow row_logData = sheet_logData.CreateRow(0);
            row_logData.CreateCell(0).SetCellValue("Name");
            sheet_logData.SetColumnWidth(0, 5 * 1024);
            row_logData.GetCell(0).CellStyle = cellStyle;
            row_logData.CreateCell(1).SetCellValue("Value");
            sheet_logData.SetColumnWidth(1, 5 * 512);
            row_logData.GetCell(1).CellStyle = cellStyle;
            row_logData = sheet_logData.CreateRow(1);
            row_logData.CreateCell(0).SetCellValue("Model");
            row_logData.GetCell(0).CellStyle = cellStyle;
            row_logData.CreateCell(1).SetCellValue(inst.Model);
            row_logData.GetCell(1).CellStyle = cellStyle;
            row_logData = sheet_logData.CreateRow(2);
            row_logData.CreateCell(0).SetCellValue("SN");
            row_logData.GetCell(0).CellStyle = cellStyle;
            row_logData.CreateCell(1).SetCellValue(inst.SerialNumber);
            row_logData.GetCell(1).CellStyle = cellStyle;
            row_logData = sheet_logData.CreateRow(3);
            row_logData.CreateCell(0).SetCellValue("CustomName");
            row_logData.GetCell(0).CellStyle = cellStyle;
            row_logData.CreateCell(1).SetCellValue(customName);
            row_logData.GetCell(1).CellStyle = cellStyle;
            row_logData = sheet_logData.CreateRow(4);
            row_logData.CreateCell(0).SetCellValue("Version");
            row_logData.GetCell(0).CellStyle = cellStyle;
            row_logData.CreateCell(1).SetCellValue(inst.Version.Text);
            row_logData.GetCell(1).CellStyle = cellStyle;
        }

        public void WriteToExcel(string fileName, HSSFWorkbook hssfWorkbook)
        {
            // Create truncates any existing file, so no old trailing bytes remain after the new
            // workbook.
            FileStream file = new FileStream(fileName, FileMode.Create);
            hssfWorkbook.Write(file);
            file.Close();
        }

        /// <summary>
        /// int.TryParse sets result to 0 when parsing fails, so bad text gives 0 either way.
        /// </summary>
        private int StringToInt(string value)
        {
            int result = 0;
            if (int.TryParse(value, out result))
                return result;
            return result;
        }

        private double StringToDouble(string value)
        {
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Counts the characters from the decimal separator to the end, so the result is one
            // more than the number of fractional digits. For "12.345" with "." as separator that
            // is 7 - 2 = 5. With no separator, IndexOf gives -1 and digits becomes Length + 1.
            // Either way digits is at least the real fraction length, so rounding keeps every
            // digit the text carried, up to the 15 that Math.Round allows.
            int digits = value.Length - value.IndexOf(sep);

            double result = 0;
            if (double.TryParse(value, out result))
            {
                // Math.Round accepts at most 15 digits and throws above that, so digits is capped
                // at 15.
                result = Math.Round(result, Math.Min(digits, 15));
            }
            return result;
        }

        public static bool Copy(string templateName, string destName)
        {
            try
            {
                // A missing template is raised as an exception so that it ends in the same false
                // result as any other failure.
                if (!File.Exists(templateName))
                {
                    throw new Exception("Template not found.");
                }

                if (File.Exists(destName))
                {
                    // The read-only flag is cleared first, because File.Delete refuses a read-only
                    // file.
                    FileInfo oldFile = new FileInfo(destName);
                    oldFile.Attributes = oldFile.Attributes & ~FileAttributes.ReadOnly;
                    oldFile.Delete();
                }

                // File.Copy carries the template's attributes over, so a read-only flag is cleared
                // on the copy to let later writes to it succeed.
                File.Copy(templateName, destName);
                FileInfo destFile = new FileInfo(destName);
                if ((destFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    destFile.Attributes = destFile.Attributes & ~FileAttributes.ReadOnly;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static DataTable GetTableFromExcel(string fileName, string sheetName)
        {
            DataTable table = new DataTable();
            // A missing file or an empty sheet name gives an empty table instead of an error.
            if (!File.Exists(fileName) || string.IsNullOrEmpty(sheetName))
            {
                return table;
            }

            // Jet 4.0 with "Excel 8.0" reads .xls files. With no HDR setting, Jet treats the first
            // sheet row as column names.
            string connectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties='Excel 8.0;'", fileName);
            OleDbConnection connection = new OleDbConnection(connectionString);
            try
            {
                connection.Open();
                // The "$" suffix makes Jet address the whole worksheet named sheetName.
                string sql = string.Format("SELECT * FROM [{0}$]", sheetName);
                OleDbCommand command = new OleDbCommand(sql, connection);
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = command;
                adapter.Fill(table);
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
            return table;
        }

        public static void UpdateTableInExcel(string fileName, string sheetName, string column, string key, string value)
        {
            if (!File.Exists(fileName) || string.IsNullOrEmpty(sheetName))
            {
                return;
            }

            string connectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties='Excel 8.0;'", fileName);
            OleDbConnection connection = new OleDbConnection(connectionString);
            try
            {
                connection.Open();
                // Sets the column to the new value in every row where that column equals key. The
                // "?" placeholders are bound by position, not by name, so value must be added
                // before key.
                string sql = string.Format("UPDATE [{0}$] SET {1} = ? WHERE {1} = ?", sheetName, column);
                OleDbCommand command = new OleDbCommand(sql, connection);
                command.Parameters.AddWithValue("@value", value);
                command.Parameters.AddWithValue("@key", key);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        public static void UpdateTableInExcel(string fileName, ArrayList sqlList)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return;
            }

            string connectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties='Excel 8.0;'", fileName);
            OleDbConnection connection = new OleDbConnection(connectionString);
            try
            {
                connection.Open();
                foreach (string item in sqlList)
                {
                    // Each entry must have the form "sheet,column,newValue,oldValue", such as
                    // "Data,Serial,123,OLD". No part may contain a comma. An entry with fewer than
                    // four parts throws, and the connection is still closed by finally.
                    string[] parts = item.Split(new char[] { ',' });
                    string sql = string.Format("UPDATE [{0}$] SET [{1}] = ? WHERE [{1}] = ?", parts[0], parts[1]);
                    OleDbCommand command = new OleDbCommand(sql, connection);
                    command.Parameters.AddWithValue("@value", parts[2]);
                    command.Parameters.AddWithValue("@key", parts[3]);
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        public static IWorkbook DataTableToExcel(IWorkbook workbook, string fileName, string sheetName, DataTable datatable)
        {
            // Tables with more than 65000 rows are refused, staying under the .xls limit of 65536
            // rows. The file must exist even when a workbook is passed in.
            if (datatable == null || datatable.Rows.Count == 0 || datatable.Rows.Count > 65000 || !File.Exists(fileName))
                return workbook;

            if (workbook == null)
            {
                Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                workbook = WorkbookFactory.Create(stream);
            }

            ISheet sheet = GetOrCreateSheet(sheetName, workbook);
            // Data starts at sheet row 1, leaving row 0 for the template's header. Every value is
            // written as text from ToString, so DBNull becomes an empty string.
            for (int rowIndex = 0; rowIndex < datatable.Rows.Count; rowIndex++)
            {
                IRow row = GetOrCreateRow(sheet, rowIndex + 1);
                for (int colIndex = 0; colIndex < datatable.Columns.Count; colIndex++)
                {
                    GetOrCreateCell(row, colIndex).SetCellValue(datatable.Rows[rowIndex][colIndex].ToString());
                }
            }
            return workbook;
        }

        public static IWorkbook DataTableToExcel(IWorkbook workbook, string fileName, string sheetName, DataTable datatable, int rowIndexT, int cloIndexT)
        {
            if (datatable == null || datatable.Rows.Count == 0 || datatable.Rows.Count > 65000 || !File.Exists(fileName))
                return workbook;

            if (workbook == null)
            {
                Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                workbook = WorkbookFactory.Create(stream);
            }

            ISheet sheet = GetOrCreateSheet(sheetName, workbook);
            for (int rowIndex = 0; rowIndex < datatable.Rows.Count; rowIndex++)
            {
                // No header row is reserved here. With rowIndexT 3 and cloIndexT 2, table cell
                // [0][0] lands in sheet row 3, column 2.
                IRow row = GetOrCreateRow(sheet, rowIndex + rowIndexT);
                for (int colIndex = 0; colIndex < datatable.Columns.Count; colIndex++)
                {
                    GetOrCreateCell(row, colIndex + cloIndexT).SetCellValue(datatable.Rows[rowIndex][colIndex].ToString());
                }
            }
            return workbook;
        }

        public static IWorkbook DataTableToExcelWithColumnHeaderList(IWorkbook workbook, string fileName, string sheetName, DataTable datatable, int rowIndexT, int cloIndexT, List<string> columnNamesList)
        {
            if (datatable == null || datatable.Rows.Count == 0 || datatable.Rows.Count > 65000 || !File.Exists(fileName))
                return workbook;

            if (workbook == null)
            {
                Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                workbook = WorkbookFactory.Create(stream);
            }

            ISheet sheet = GetOrCreateSheet(sheetName, workbook);
            // Headers go in row rowIndexT and data starts one row below. Only as many headers are
            // written as both the table and the list have.
            if (columnNamesList.Count > 0)
            {
                IRow headerRow = GetOrCreateRow(sheet, rowIndexT);
                for (int colIndex = 0; colIndex < datatable.Columns.Count && colIndex < columnNamesList.Count; colIndex++)
                {
                    GetOrCreateCell(headerRow, colIndex + cloIndexT).SetCellValue(columnNamesList[colIndex].ToString());
                }
            }

            for (int rowIndex = 0; rowIndex < datatable.Rows.Count; rowIndex++)
            {
                IRow row = GetOrCreateRow(sheet, rowIndex + rowIndexT + 1);
                for (int colIndex = 0; colIndex < datatable.Columns.Count; colIndex++)
                {
                    GetOrCreateCell(row, colIndex + cloIndexT).SetCellValue(datatable.Rows[rowIndex][colIndex].ToString());
                }
            }
            return workbook;
        }

        public static void WriteToFile(IWorkbook workbook, string filename)
        {
            // FileMode.Create truncates any existing file.
            FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write);
            workbook.Write(file);
            file.Close();
        }

        public static IWorkbook InsertPicture(IWorkbook workbook, string sheetName, int dx1, int dy1, int dx2, int dy2, int col1, int row1, int col2, int row2, System.Drawing.Image snapShot)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                snapShot.Save(ms, ImageFormat.Jpeg);
                byte[] bytes = ms.ToArray();
                int pictureIdx = 0;
                try
                {
                    pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("FIPS") && ex.StackTrace.Contains("MD5CryptoServiceProvider"))
                    {
                        GlobalParameters.FixFIPS();
                        pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                    }
                }

                // The cast to HSSFPatriarch limits this to .xls (HSSF) workbooks, and the sheet
                // must already exist. With no Resize, the picture is stretched to fill the anchor
                // cells.
                ISheet sheet = workbook.GetSheet(sheetName);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
                HSSFClientAnchor anchor = new HSSFClientAnchor(dx1, dy1, dx2, dy2, col1, row1, col2, row2);
                patriarch.CreatePicture(anchor, pictureIdx);
                return workbook;
            }
        }

        public static ISheet GetOrCreateSheet(string sheetName, IWorkbook workbook)
        {
            ISheet sheet = workbook.GetSheet(sheetName);
            if (sheet == null)
            {
                sheet = workbook.CreateSheet(sheetName);
            }
            return sheet;
        }

        public static IRow GetOrCreateRow(ISheet sheet, int rowIndex)
        {
            // Reusing an existing row or cell keeps the template's formatting. SetCellValue
            // changes only the content.
            IRow row = sheet.GetRow(rowIndex);
            if (row == null)
                row = sheet.CreateRow(rowIndex);
            return row;
        }

        public static ICell GetOrCreateCell(IRow row, int colIndex)
        {
            ICell cell = row.GetCell(colIndex);
            if (cell == null)
                cell = row.CreateCell(colIndex);
            return cell;
        }

        public static void FormulaEvaluator(IWorkbook workbook)
        {
            IFormulaEvaluator evaluator = WorkbookFactory.CreateFormulaEvaluator(workbook);
            // Recomputes every formula, so the cached results saved in the file match the data
            // filled in.
            evaluator.EvaluateAll();
        }

        public static void WriteToExcelOrPDF(IWorkbook workbook, string fileName)
        {
            // Equals is case-sensitive, so only a lowercase ".pdf" extension takes the conversion
            // path.
            if (Path.GetExtension(fileName).Equals(".pdf"))
            {
                // The intermediate .xls is written beside the target under the same base name,
                // overwriting any file of that name. It is deleted 100 ms after the conversion.
                string xlsFileName = Path.ChangeExtension(fileName, "xls");
                WriteToFile(workbook, xlsFileName);
                ExportHelper.XLSConvertToPDF(xlsFileName, fileName);
                Thread.Sleep(100);
                File.Delete(xlsFileName);
            }
            else
            {
                WriteToFile(workbook, fileName);
            }
        }
    }
}
