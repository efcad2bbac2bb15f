/*
 * Writes data and chart images into an Aspose.Cells workbook opened from an existing file, then
 * saves it. Callers construct the helper with a template path, fill sheets by cell position
 * through SetDataByLocation, render chart bitmaps with ExportCharts, and place those bitmaps with
 * SetPicturesByComment where a sheet comment holds a "#ChartN#" marker. AdjustPrintArea and
 * WriteToFile come last, so that print ranges and optional sheet protection are applied to the
 * finished content. Every member works on the one workbook held in _workbook, and sheets named in
 * a call are created when absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using Aspose.Cells;
using torlaRia.Main;
using torlaRia.Main.Forms;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Windows.Forms;
using System.Windows.Ink;
using System.Drawing.Imaging;
using System.IO;

namespace torlaRia
{
    /// <summary>A helper class of aspose, help to export data to excel file.

    /// </summary>

    public class AsposeHelper
    {
        /// <summary>
        /// Holds the workbook opened in the constructor; all reads, writes and the final save go
        /// through this instance.
        /// </summary>
        public Workbook _workbook = null;
        /// <summary>
        /// Reused by each ExportCharts call, which clears it first, so a list returned earlier is
        /// emptied by the next export.
        /// </summary>
        private List<Image> _images = new List<Image>();

        /// <summary>
        /// The license file is read from the application's startup folder and must be set before
        /// the workbook is opened; fileName is loaded as an existing workbook, not created.
        /// </summary>
        public AsposeHelper(string fileName)
        {
            //set license
            License licenseTotal = new License();
            string licenseTotalFile = System.IO.Path.Combine(Application.StartupPath, "Aspose.Total.lic");
            licenseTotal.SetLicense(licenseTotalFile);
            _workbook = new Workbook(fileName);

            //Set the memory setting to MemoryPreference
            _workbook.Settings.MemorySetting = MemorySetting.MemoryPreference;
        }

        public bool SetDataByLocation(List<CellValue> data, string sheetName, bool isToDouble = false)
        {
            // A missing sheet is added, so a null result is not expected from GetOrCreateSheet; an
            // empty or null list then leaves the sheet unchanged and still reports success.
            var worksheet = GetOrCreateSheet(sheetName);
            if (worksheet == null) return false;
            if (data == null || data.Count == 0) return true;
            // Maps a column index to the number style built for it; only columns in this map later
            // get numeric values.
            Dictionary<int, Style> dic = new Dictionary<int, Style>();
            // Numeric formatting is skipped when text-only output is configured globally, and
            // every cell is then written as text.
            if (isToDouble && !GlobalParameters.IsTextExcel)
            {
                try
                {
                    foreach (var cols in data.GroupBy(t => t.ColIndex))
                    {
                        double value;
                        // A column is formatted only when its last entry parses as a number, so a
                        // column ending in text stays all text.
                        if (double.TryParse(cols.Last().Value, out value)) //set format the last value in this column
                        {
                            int currMaxLen = -1;
                            foreach (var values in cols)
                            {
                                if (double.TryParse(values.Value, out value))
                                {
                                    if (!value.IsInfinite() && !value.IsNaN())
                                    {
                                        // Byte 2 of the fourth decimal.GetBits element is the
                                        // decimal scale, the count of fractional digits; 3.25
                                        // gives 2 and 12 gives 0. A double outside the decimal
                                        // range throws here, and the catch below logs it and stops
                                        // building styles for the remaining columns.
                                        int nLen = BitConverter.GetBytes(decimal.GetBits((decimal)value)[3])[2];
                                        if (nLen > currMaxLen) currMaxLen = nLen;
                                    }
                                }
                            }
                            // currMaxLen stays -1 only when no entry in the column is a finite
                            // number.
                            if (currMaxLen > -1)
                            {
                                // Builds the custom format from the widest scale found: values 1.5
                                // and 2.125 give scale 3 and format "##0.000", while whole numbers
                                // give "##0".
                                string numberStr = "##0"; //remove gradlevel
                                if (currMaxLen > 0)
                                    numberStr += ".";
                                while (currMaxLen-- > 0)
                                {
                                    numberStr += "0";
                                }

                                // The style is copied from the column's second cell when there is
                                // more than one, otherwise its only cell, so the existing template
                                // formatting of that cell is kept apart from the number format.
                                int index = cols.Count() > 1 ? 1 : 0;//make sure gradlevel
                                CellValue styleSource = cols.ToList()[index];
                                Cell cell = GetOrCreateColumn(worksheet, styleSource.RowIndex, styleSource.ColIndex);
                                Style style = cell.GetStyle();
                                style.Custom = numberStr;
                                // GroupBy yields each column index once, so Add never meets a
                                // duplicate key.
                                dic.Add(styleSource.ColIndex, style);
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }

            bool _isTextExcel = GlobalParameters.IsTextExcel;
            for (int i = 0; i < data.Count; i++)
            {
                Cell cell = GetOrCreateColumn(worksheet, data[i].RowIndex, data[i].ColIndex);
                try
                {
                    double value;
                    // A value is written as a double with the column style only when it parses and
                    // its column received a style; any other value is stored as its original
                    // string.
                    if (isToDouble && !_isTextExcel && double.TryParse(data[i].Value, out value) && dic.Keys.Contains(data[i].ColIndex))
                    {
                        cell.PutValue(value);
                        cell.SetStyle(dic[data[i].ColIndex]);
                    }
                    else
                    {
                        cell.PutValue(data[i].Value);
                    }
                }
                catch
                {
                    // If writing the number or style fails, the raw string is written instead so
                    // the cell is never left unset.
                    cell.PutValue(data[i].Value);
                }
            }
            return true;
        }

        public List<Image> ExportCharts(List<List<string>> listParents, Form form, List<string> chartNames, List<string> units)
        {
            _images.Clear();
            try
            {
                // Each inner list is one record: index 1 holds a timestamp and indexes from 2
                // onward hold one numeric series each.
                if (listParents.Count() > 0)
                {
                    int count = listParents.First().Count();
                    if (count > 2)
                    {
                        //If there are data beyond the first two fields, export them as curves
                        for (int i = 2; i < count; i++)
                        {
                            ObservableDataSource<System.Windows.Point> data = new ObservableDataSource<System.Windows.Point>();
                            List<System.Windows.Point> chartPoints = new List<System.Windows.Point>();
                            bool isAddCurve = false;
                            listParents.ForEach(t =>
                                    {
                                        System.Windows.Point pointX = new System.Windows.Point();
                                        DateTime time;
                                        if (DateTime.TryParse(t[1], out time))
                                        {
                                            // DateTime ticks are 100 ns units, so dividing by 1e10
                                            // gives an X axis in units of 1000 seconds; a row
                                            // whose time fails to parse keeps X at 0.
                                            pointX.X = time.Ticks / 1e10;
                                        }
                                        double value;
                                        if (double.TryParse(t[i], out value))
                                        {
                                            // One parsable value in the series is enough to draw
                                            // the curve; rows that fail to parse are still added
                                            // with Y at 0.
                                            isAddCurve = true;
                                            pointX.Y = value;
                                        }
                                        chartPoints.Add(pointX);
                                    });
                            data.Collection.AddMany(chartPoints);
                            if (isAddCurve)
                            {
                                // The chart control is built, rendered to a bitmap and disposed on
                                // the form's thread through Invoke; chartNames and units are
                                // indexed from 0 for series column 2.
                                form.Invoke(new Action(() =>
                                {
                                    LoadCurve loadChart = new LoadCurve(data, chartNames[i - 2], units[i - 2]);
                                    _images.Add(loadChart.GetBitmap());
                                    loadChart.Dispose();
                                }));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

            return _images;
        }

        /// <summary>
        /// such as :pass , DataCurrve
        /// </summary>
        /// <param name="snapShots"></param>
        /// <returns></returns>
        public bool SetPicturesByComment(List<Image> snapShots)
        {
            // Images are matched to comments by position: image i goes to the comment whose note
            // is "#Chart{i+1}#" on the Certificate sheet, and the last such comment is used when
            // several exist.
            Worksheet sheet1 = GetOrCreateSheet("Certificate");
            List<int> nCurve = new List<int>();
            for (int i = 0; i < snapShots.Count; i++)
            {
                if (sheet1.Comments.Any(t => t.Note == string.Format("#Chart{0}#", i + 1)))
                {
                    SetPictureToComment(snapShots[i], sheet1, sheet1.Comments.Last(t => t.Note == string.Format("#Chart{0}#", i + 1)));
                }
                else
                {
                    nCurve.Add(i);
                }
            }
            // Images with no marker on the Certificate sheet are stacked on a DataCurve sheet, one
            // per row starting at row 0.
            if (nCurve.Count() > 0)
            {
                Worksheet sheet = GetOrCreateSheet("DataCurve");
                for (int i = 0; i < nCurve.Count; i++)
                {
                    // Merging columns 0 through 8 of the row gives the picture a nine-column width
                    // to fill in SetPictureToComment.
                    sheet.Cells.Merge(i, 0, 1, 9);
                    int index = sheet.Comments.Add(i, 0);
                    // The new comment receives the same marker the missing one would have had,
                    // keeping the original image number.
                    sheet.Comments[index].Note = string.Format("#Chart{0}#", nCurve[i] + 1);
                    SetPictureToComment(snapShots[nCurve[i]], sheet, sheet.Comments[index]);
                }
                // Prints the curve sheet one page wide, with the page count in height left free.
                sheet.PageSetup.FitToPagesWide = 1;
                sheet.PageSetup.FitToPagesTall = 0;
            }

            return true;
        }

        /// <summary>
        /// such as :safety
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="snapShots"></param>
        /// <returns></returns>
        public bool SetPicturesByComment(string sheetName, List<Image> snapShots)
        {
            // Unlike the other overload, every comment carrying a matching marker gets its own
            // copy of the image, and images with no marker are skipped.
            Worksheet sheet = GetOrCreateSheet(sheetName);
            for (int i = 0; i < snapShots.Count; i++)
            {
                foreach (Comment comment in sheet.Comments)
                {
                    if (comment.Note == string.Format("#Chart{0}#", i + 1))
                    {
                        SetPictureToComment(snapShots[i], sheet, comment);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// set picture to worksheet that 's cells.
        /// </summary>
        /// <param name="snapShot"></param>
        /// <param name="sheet"></param>
        /// <param name="comment"></param>
        private static void SetPictureToComment(Image snapShot, Worksheet sheet, Comment comment)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The image is encoded as PNG into memory so it can be passed to AddPicture as a
                // stream.
                snapShot.Save(stream, ImageFormat.Png);
                // The anchor row is set to 400 points before its pixel height is read below for
                // the scale.
                sheet.Cells.SetRowHeight(comment.Row, 400);
                Cell cell = sheet.Cells[comment.Row, comment.Column];
                // A merged anchor cell contributes the width of all its columns; an unmerged cell
                // contributes one column.
                int mergeWight = cell.GetMergedRange() != null ? cell.GetMergedRange().ColumnCount : 1;
                int iWidthCount = 0;
                for (int i = comment.Column; i <= (comment.Column + mergeWight - 1); i++)
                {
                    int width = sheet.Cells.GetColumnWidthPixel(i);
                    iWidthCount += width;
                }
                // Scales are integer percentages of the image size so the picture fills the merged
                // width and row height; a 576 px wide area with a 1152 px image gives 50, and
                // integer division truncates.
                sheet.Shapes.AddPicture(comment.Row, comment.Column, stream, iWidthCount * 100 / snapShot.Width, sheet.Cells.GetRowHeightPixel(comment.Row) * 100 / snapShot.Height);

            }
        }

        /// <summary>
        /// copy sheet
        /// </summary>
        /// <param name="sheetName">src sheet</param>
        /// <param name="sheetNameCopy">dest sheet</param>
        public void CopySheet(string sheetName, string sheetNameCopy)
        {
            // A missing source sheet is created empty, and the new sheet added under sheetNameCopy
            // receives its copy.
            Worksheet src = GetOrCreateSheet(sheetName);
            _workbook.Worksheets.Add(sheetNameCopy).Copy(src);
        }

        private Worksheet GetOrCreateSheet(string sheetName)
        {
            // Lookup by name yields null for an unknown sheet, which triggers adding one with that
            // name.
            Worksheet worksheet = _workbook.Worksheets[sheetName];
            if (worksheet == null)
            {
                worksheet = _workbook.Worksheets.Add(sheetName);
            }
            return worksheet;
        }

        public void WriteToFile(string fileName)
        {
            // Protection is applied just before saving so that every sheet written so far is
            // locked with the configured password.
            if (GlobalParameters.IsLockExcel)//lock excel
                SetProtect(GlobalParameters.LockExcelPassWord);
            _workbook.Save(fileName);
        }

        public string GetCellValue(string sheetName, int rowIndex, int colIndex)
        {
            // Reading from a sheet that does not exist adds it as a side effect.
            Worksheet worksheet = GetOrCreateSheet(sheetName);
            Cell cell = worksheet.Cells[rowIndex, colIndex];
            return cell.StringValue;
        }

        /// <summary>
        /// Row and column indexes are zero-based, as in CellValue.
        /// </summary>
        private Cell GetOrCreateColumn(Worksheet worksheet, int rowIndex, int colIndex)
        {
            Cell cell = worksheet.Cells[rowIndex, colIndex];
            return cell;
        }

        /// <summary>
        /// 设置密码保护
        /// </summary>
        /// <param name="password"></param>
        public void SetProtect(string password)
        {
            _workbook.Worksheets.ToList().ForEach(worksheet =>
            {
                // The empty string is passed as the old password, and ProtectionType.All locks
                // every protectable feature of the sheet.
                worksheet.Protect(ProtectionType.All, password, string.Empty);
            });
        }

        /// <summary>
        /// 调整打印区域
        /// </summary>
        /// <param name="measureWidthRows">评估列的宽度</param>
        public void AdjustPrintArea(int measureWidthRows = 20)
        {
            try
            {
                int count = _workbook.Worksheets.Count;
                for (int i = 0; i < count; i++)
                {
                    // Hidden sheets and sheets without any data are skipped and keep their
                    // existing print area.
                    if (!_workbook.Worksheets[i].IsVisible || _workbook.Worksheets[i].Cells.MaxDataRow < 0 || _workbook.Worksheets[i].Cells.MaxDataColumn < 0)
                        continue;
                    int maxRow = _workbook.Worksheets[i].Cells.MaxDataRow;
                    int maxCol = 0;
                    // Only the last data column is examined, over rows 0 through measureWidthRows
                    // inclusive, 21 rows by default.
                    for (int j = 0; j <= measureWidthRows; j++)
                    {
                        Cell value = _workbook.Worksheets[i].Cells[j, _workbook.Worksheets[i].Cells.MaxDataColumn];
                        if (value.IsMerged)
                        {
                            var cell = value.GetMergedRange();
                            // A merged cell extends the width to the right edge of its range, e.g.
                            // first column 5 spanning 3 columns gives 7.
                            int colRight = cell.FirstColumn + cell.ColumnCount - 1;
                            if (colRight > maxCol)
                            {
                                maxCol = colRight;
                            }
                        }
                        else
                            if (!string.IsNullOrEmpty(value.Value?.ToString()))
                            {
                                if (value.Column > maxCol)
                                {
                                    maxCol = value.Column;
                                }
                            }

                    }
                    // With maxRow 49 and maxCol 7 the area becomes "A1:H50"; if no examined cell
                    // had content, maxCol stays 0 and only column A is printed.
                    _workbook.Worksheets[i].PageSetup.PrintArea = "A1:" + CellsHelper.CellIndexToName(maxRow, maxCol);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }

        }
    }

    /// <summary>
    /// One cell to write: zero-based row and column plus the value as text, parsed to a number only
    /// when SetDataByLocation is asked to.
    /// </summary>
    public class CellValue
    {
        public CellValue(int rowIndex, int colIndex, string value)
        {
            ColIndex = colIndex;
            RowIndex = rowIndex;
            Value = value;
        }
        public string Value { get; set; }
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
    }


}
