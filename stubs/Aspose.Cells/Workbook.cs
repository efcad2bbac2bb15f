// Replacement for Aspose.Cells (a paid library, not to be used): the members 014 and 006 call, working on an
// NPOI workbook (.xls/.xlsx); Save to a .pdf file renders the visible sheets' cells through PDFsharp (PdfRenderer.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Aspose.Cells
{
    /// <summary>Stands in for Aspose's licence check, which always refuses: no key is made or known here, so no licence
    /// file, present or not, is taken as valid.</summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
            if (!File.Exists(licenseName))
            {
                throw new FileNotFoundException("The licence file is missing.", licenseName);
            }
            throw new InvalidOperationException("The licence is not valid.");
        }
    }

    public enum MemorySetting
    {
        Normal,
        MemoryPreference
    }

    public enum ProtectionType
    {
        All,
        Contents,
        Objects,
        Scenarios,
        Structure,
        Windows,
        None
    }

    public class WorkbookSettings
    {
        /// <summary>
        /// This stub stores the setting but never reads it, so loading and saving behave the same
        /// for either value; Aspose uses it to choose how the workbook is held in memory.
        /// </summary>
        public MemorySetting MemorySetting { get; set; }
    }

    public class Workbook
    {
        internal IWorkbook Npoi { get; private set; }

        public Workbook(string file)
        {
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                Npoi = WorkbookFactory.Create(stream);
            }
            Settings = new WorkbookSettings();
            Worksheets = new WorksheetCollection(this);
        }

        public WorkbookSettings Settings { get; private set; }

        public WorksheetCollection Worksheets { get; private set; }

        /// <summary>Recalculates every formula cell and keeps the results in the cells.</summary>
        public void CalculateFormula()
        {
            Npoi.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
        }

        /// <summary>Saves as PDF when the file name ends in .pdf, else as the workbook's own spreadsheet format.</summary>
        public void Save(string fileName)
        {
            if (string.Equals(Path.GetExtension(fileName), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                PdfRenderer.Save(this, fileName);
                return;
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Npoi.Write(stream);
            }
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook workbook;

        internal WorksheetCollection(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count
        {
            get { return workbook.Npoi.NumberOfSheets; }
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(workbook, workbook.Npoi.GetSheetAt(index)); }
        }

        /// <summary>The sheet of that name, or null.</summary>
        public Worksheet this[string sheetName]
        {
            get
            {
                ISheet sheet = workbook.Npoi.GetSheet(sheetName);
                return sheet == null ? null : new Worksheet(workbook, sheet);
            }
        }

        public Worksheet Add(string sheetName)
        {
            return new Worksheet(workbook, workbook.Npoi.CreateSheet(sheetName));
        }

        public void RemoveAt(string sheetName)
        {
            workbook.Npoi.RemoveSheetAt(workbook.Npoi.GetSheetIndex(sheetName));
        }

        /// <summary>The sheet shown when the file is opened.</summary>
        public int ActiveSheetIndex
        {
            get { return workbook.Npoi.ActiveSheetIndex; }
            set
            {
                for (int i = 0; i < Count; i++)
                {
                    workbook.Npoi.GetSheetAt(i).IsSelected = i == value;
                }
                workbook.Npoi.SetActiveSheet(value);
            }
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Worksheet
    {
        internal Workbook Workbook { get; private set; }
        internal ISheet Npoi { get; private set; }

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Npoi = sheet;
            Cells = new Cells(this);
            Comments = new CommentCollection(this);
            PageSetup = new PageSetup(this);
            Shapes = new Drawing.ShapeCollection(this);
        }

        internal int Index
        {
            get { return Workbook.Npoi.GetSheetIndex(Npoi); }
        }

        public string Name
        {
            get { return Npoi.SheetName; }
        }

        public Cells Cells { get; private set; }

        public CommentCollection Comments { get; private set; }

        public PageSetup PageSetup { get; private set; }

        public Drawing.ShapeCollection Shapes { get; private set; }

        public bool IsVisible
        {
            get { return !Workbook.Npoi.IsSheetHidden(Index); }
        }

        public void Protect(ProtectionType type, string password, string oldPassword)
        {
            // The protection type and the old password are ignored: NPOI's ProtectSheet protects
            // the whole sheet with the given password. Aspose applies only the kind of protection
            // the type names.
            Npoi.ProtectSheet(password);
        }

        /// <summary>Copies the source sheet's cells (values, styles, comments' text), merges, column widths and row heights.</summary>
        public void Copy(Worksheet sourceWorksheet)
        {
            ISheet src = sourceWorksheet.Npoi;
            // Column widths are copied only up to the source's last column holding data, so wider
            // columns beyond it keep this sheet's widths. Aspose's Worksheet.Copy takes the whole
            // sheet.
            for (int c = 0; c <= sourceWorksheet.Cells.MaxDataColumn; c++)
            {
                Npoi.SetColumnWidth(c, src.GetColumnWidth(c));
            }
            for (int r = src.FirstRowNum; r <= src.LastRowNum; r++)
            {
                IRow srcRow = src.GetRow(r);
                if (srcRow == null) continue;
                IRow row = Npoi.GetRow(r) ?? Npoi.CreateRow(r);
                row.Height = srcRow.Height;
                foreach (ICell srcCell in srcRow.Cells)
                {
                    ICell cell = row.GetCell(srcCell.ColumnIndex) ?? row.CreateCell(srcCell.ColumnIndex);
                    // A style is carried over only when both sheets belong to the same NPOI
                    // workbook. From another workbook the target cells keep their existing style,
                    // unlike Aspose, which also copies formatting between workbooks.
                    if (srcCell.Sheet.Workbook == Npoi.Workbook) cell.CellStyle = srcCell.CellStyle;
                    // Cells whose type is not numeric, string, boolean or formula, such as error
                    // cells, get no value here.
                    switch (srcCell.CellType)
                    {
                        case CellType.Numeric: cell.SetCellValue(srcCell.NumericCellValue); break;
                        case CellType.String: cell.SetCellValue(srcCell.StringCellValue); break;
                        case CellType.Boolean: cell.SetCellValue(srcCell.BooleanCellValue); break;
                        case CellType.Formula: cell.SetCellFormula(srcCell.CellFormula); break;
                    }
                    if (srcCell.CellComment != null)
                    {
                        Comments[Comments.Add(r, srcCell.ColumnIndex)].Note = srcCell.CellComment.String.String;
                    }
                }
            }
            for (int i = 0; i < src.NumMergedRegions; i++)
            {
                Npoi.AddMergedRegion(src.GetMergedRegion(i));
            }
        }
    }

    public class PageSetup
    {
        private readonly Worksheet sheet;

        internal PageSetup(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int FitToPagesWide
        {
            get { return sheet.Npoi.PrintSetup.FitWidth; }
            set { sheet.Npoi.FitToPage = true; sheet.Npoi.PrintSetup.FitWidth = (short)value; }
        }

        public int FitToPagesTall
        {
            get { return sheet.Npoi.PrintSetup.FitHeight; }
            set { sheet.Npoi.FitToPage = true; sheet.Npoi.PrintSetup.FitHeight = (short)value; }
        }

        /// <summary>The print area as "A1:C10".</summary>
        public string PrintArea
        {
            get
            {
                string area = sheet.Workbook.Npoi.GetPrintArea(sheet.Index);
                return area == null ? null : area.Substring(area.IndexOf('!') + 1).Replace("$", "");
            }
            set { sheet.Workbook.Npoi.SetPrintArea(sheet.Index, value); }
        }
    }

    public class Cells
    {
        private readonly Worksheet sheet;

        internal Cells(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(sheet, row, column); }
        }

        public Cell this[string cellName]
        {
            get
            {
                CellReference reference = new CellReference(cellName);
                return new Cell(sheet, reference.Row, reference.Col);
            }
        }

        /// <summary>The last row holding a value, or -1.</summary>
        public int MaxDataRow
        {
            get
            {
                for (int r = sheet.Npoi.LastRowNum; r >= 0; r--)
                {
                    IRow row = sheet.Npoi.GetRow(r);
                    if (row == null) continue;
                    foreach (ICell cell in row.Cells)
                    {
                        if (Cell.HasData(cell)) return r;
                    }
                }
                return -1;
            }
        }

        /// <summary>The last column holding a value, or -1.</summary>
        public int MaxDataColumn
        {
            get
            {
                int max = -1;
                for (int r = 0; r <= sheet.Npoi.LastRowNum; r++)
                {
                    IRow row = sheet.Npoi.GetRow(r);
                    if (row == null) continue;
                    foreach (ICell cell in row.Cells)
                    {
                        if (Cell.HasData(cell) && cell.ColumnIndex > max) max = cell.ColumnIndex;
                    }
                }
                return max;
            }
        }

        /// <summary>The cell at the last data row and the last data column, or null when the sheet holds no data.</summary>
        public Cell LastCell
        {
            get
            {
                int row = MaxDataRow;
                return row < 0 ? null : this[row, MaxDataColumn];
            }
        }

        /// <summary>The range between two cells named such as "A1" and "H40".</summary>
        public Range CreateRange(string upperLeftCell, string lowerRightCell)
        {
            CellReference first = new CellReference(upperLeftCell);
            CellReference last = new CellReference(lowerRightCell);
            return new Range(sheet, new CellRangeAddress(first.Row, last.Row, first.Col, last.Col));
        }

        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            sheet.Npoi.AddMergedRegion(new CellRangeAddress(firstRow, firstRow + totalRows - 1, firstColumn, firstColumn + totalColumns - 1));
        }

        /// <summary>Sets a row's height in points.</summary>
        public void SetRowHeight(int row, double height)
        {
            IRow r = sheet.Npoi.GetRow(row) ?? sheet.Npoi.CreateRow(row);
            r.HeightInPoints = (float)height;
        }

        public int GetRowHeightPixel(int row)
        {
            IRow r = sheet.Npoi.GetRow(row);
            float points = r == null ? sheet.Npoi.DefaultRowHeightInPoints : r.HeightInPoints;
            return (int)Math.Round(points * 96 / 72);
        }

        public int GetColumnWidthPixel(int column)
        {
            return (int)Math.Round(sheet.Npoi.GetColumnWidthInPixels(column));
        }
    }

    public class Cell
    {
        private readonly Worksheet sheet;

        internal Cell(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public string Name
        {
            get { return CellsHelper.CellIndexToName(Row, Column); }
        }

        internal ICell Npoi
        {
            get
            {
                IRow row = sheet.Npoi.GetRow(Row);
                return row == null ? null : row.GetCell(Column);
            }
        }

        internal ICell GetOrCreate()
        {
            IRow row = sheet.Npoi.GetRow(Row) ?? sheet.Npoi.CreateRow(Row);
            return row.GetCell(Column) ?? row.CreateCell(Column);
        }

        /// <summary>The value: a string, double, bool, or null for an empty cell (formulas give their cached result).</summary>
        public object Value
        {
            get
            {
                ICell cell = Npoi;
                if (cell == null) return null;
                CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.Numeric: return cell.NumericCellValue;
                    case CellType.String: return cell.StringCellValue;
                    case CellType.Boolean: return cell.BooleanCellValue;
                    default: return null;
                }
            }
        }

        /// <summary>The value as the cell's number format shows it.</summary>
        public string StringValue
        {
            get
            {
                ICell cell = Npoi;
                if (cell == null) return string.Empty;
                return Format(cell, new DataFormatter());
            }
        }

        /// <summary>A cell's shown text; a formula cell shows its last calculated result (see Workbook.CalculateFormula).</summary>
        internal static string Format(ICell cell, DataFormatter formatter)
        {
            if (cell.CellType != CellType.Formula) return formatter.FormatCellValue(cell);
            switch (cell.CachedFormulaResultType)
            {
                case CellType.Numeric: return formatter.FormatRawCellContents(cell.NumericCellValue, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString());
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue ? "TRUE" : "FALSE";
                default: return string.Empty;
            }
        }

        public void PutValue(string value)
        {
            GetOrCreate().SetCellValue(value);
        }

        public void PutValue(double value)
        {
            GetOrCreate().SetCellValue(value);
        }

        /// <summary>A copy of the cell's style; SetStyle puts it on a cell.</summary>
        public Style GetStyle()
        {
            return new Style(sheet.Workbook.Npoi, GetOrCreate().CellStyle);
        }

        public void SetStyle(Style style)
        {
            GetOrCreate().CellStyle = style.Npoi;
        }

        public bool IsMerged
        {
            get { return GetMergedRange() != null; }
        }

        /// <summary>The merged range holding this cell, or null.</summary>
        public Range GetMergedRange()
        {
            for (int i = 0; i < sheet.Npoi.NumMergedRegions; i++)
            {
                CellRangeAddress region = sheet.Npoi.GetMergedRegion(i);
                if (region.IsInRange(Row, Column))
                {
                    return new Range(sheet, region);
                }
            }
            return null;
        }

        internal static bool HasData(ICell cell)
        {
            return cell.CellType != CellType.Blank && !(cell.CellType == CellType.String && string.IsNullOrEmpty(cell.StringCellValue));
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly CellRangeAddress area;

        internal Range(Worksheet sheet, CellRangeAddress area)
        {
            this.sheet = sheet;
            this.area = area;
        }

        public int FirstColumn
        {
            get { return area.FirstColumn; }
        }

        public int ColumnCount
        {
            get { return area.LastColumn - area.FirstColumn + 1; }
        }

        /// <summary>Pastes the source range's values (formulas as their last result) and number formats into this
        /// range, from its upper-left cell; the source may be in another workbook.</summary>
        public void Copy(Range range, PasteOptions options)
        {
            // options.PasteType is never read, so only values and number formats are pasted
            // whatever it holds. Aspose follows the paste type, and with PasteType.All it would
            // also copy the rest of the formatting.
            IWorkbook workbook = sheet.Workbook.Npoi;
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            for (int r = 0; r <= range.area.LastRow - range.area.FirstRow; r++)
            {
                IRow srcRow = range.sheet.Npoi.GetRow(range.area.FirstRow + r);
                if (options.OnlyVisibleCells && srcRow != null && srcRow.ZeroHeight) continue;
                for (int c = 0; c < range.ColumnCount; c++)
                {
                    ICell src = srcRow == null ? null : srcRow.GetCell(range.area.FirstColumn + c);
                    if (options.OnlyVisibleCells && range.sheet.Npoi.IsColumnHidden(range.area.FirstColumn + c)) continue;
                    if (options.SkipBlanks && (src == null || !Cell.HasData(src))) continue;
                    ICell cell = new Cell(sheet, area.FirstRow + r, area.FirstColumn + c).GetOrCreate();
                    CellType type = src == null ? CellType.Blank : src.CellType == CellType.Formula ? src.CachedFormulaResultType : src.CellType;
                    switch (type)
                    {
                        case CellType.Numeric: cell.SetCellValue(src.NumericCellValue); break;
                        case CellType.String: cell.SetCellValue(src.StringCellValue); break;
                        case CellType.Boolean: cell.SetCellValue(src.BooleanCellValue); break;
                        default: cell.SetCellType(CellType.Blank); break;
                    }
                    if (src == null) continue;
                    string format = src.CellStyle.GetDataFormatString();
                    string key = cell.CellStyle.Index + "|" + format;
                    if (!styles.ContainsKey(key))
                    {
                        ICellStyle style = workbook.CreateCellStyle();
                        style.CloneStyleFrom(cell.CellStyle);
                        style.DataFormat = workbook.CreateDataFormat().GetFormat(format);
                        styles[key] = style;
                    }
                    cell.CellStyle = styles[key];
                }
            }
        }
    }

    public enum PasteType
    {
        ValuesAndNumberFormats
    }

    public class PasteOptions
    {
        public PasteType PasteType { get; set; }

        /// <summary>Cells of hidden source rows and columns are left out.</summary>
        public bool OnlyVisibleCells { get; set; }

        /// <summary>Empty source cells leave the target cells as they are.</summary>
        public bool SkipBlanks { get; set; }
    }

    /// <summary>A cell style (a copy, put on cells by Cell.SetStyle); Custom is its number format.</summary>
    public class Style
    {
        private readonly IWorkbook workbook;

        internal Style(IWorkbook workbook, ICellStyle source)
        {
            this.workbook = workbook;
            Npoi = workbook.CreateCellStyle();
            Npoi.CloneStyleFrom(source);
        }

        internal ICellStyle Npoi { get; private set; }

        public string Custom
        {
            get { return Npoi.GetDataFormatString(); }
            set { Npoi.DataFormat = workbook.CreateDataFormat().GetFormat(value); }
        }
    }

    public static class CellsHelper
    {
        /// <summary>Zero-based row and column to a name such as "B3".</summary>
        public static string CellIndexToName(int row, int column)
        {
            return CellReference.ConvertNumToColString(column) + (row + 1);
        }
    }

    public class Comment
    {
        private readonly Worksheet sheet;

        internal Comment(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public string Note
        {
            get
            {
                IComment comment = sheet.Npoi.GetCellComment(Row, Column);
                return comment == null || comment.String == null ? string.Empty : comment.String.String;
            }
            set
            {
                IComment comment = sheet.Npoi.GetCellComment(Row, Column);
                comment.String = sheet.Workbook.Npoi.GetCreationHelper().CreateRichTextString(value);
            }
        }
    }

    public class CommentCollection : IEnumerable<Comment>
    {
        private readonly Worksheet sheet;

        internal CommentCollection(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        private List<Comment> List()
        {
            List<Comment> list = new List<Comment>();
            for (int r = sheet.Npoi.FirstRowNum; r <= sheet.Npoi.LastRowNum; r++)
            {
                IRow row = sheet.Npoi.GetRow(r);
                if (row == null) continue;
                foreach (ICell cell in row.Cells)
                {
                    if (cell.CellComment != null) list.Add(new Comment(sheet, r, cell.ColumnIndex));
                }
            }
            return list;
        }

        public int Count
        {
            get { return List().Count; }
        }

        public Comment this[int index]
        {
            get { return List()[index]; }
        }

        /// <summary>Adds an empty comment to a cell and returns its index.</summary>
        public int Add(int row, int column)
        {
            ICell cell = new Cell(sheet, row, column).GetOrCreate();
            if (cell.CellComment == null)
            {
                IDrawing drawing = sheet.Npoi.DrawingPatriarch ?? sheet.Npoi.CreateDrawingPatriarch();
                IClientAnchor anchor = sheet.Workbook.Npoi.GetCreationHelper().CreateClientAnchor();
                anchor.Row1 = row;
                anchor.Col1 = column;
                anchor.Row2 = row + 3;
                anchor.Col2 = column + 2;
                IComment comment = drawing.CreateCellComment(anchor);
                comment.String = sheet.Workbook.Npoi.GetCreationHelper().CreateRichTextString(string.Empty);
                cell.CellComment = comment;
            }
            return List().FindIndex(c => c.Row == row && c.Column == column);
        }

        public IEnumerator<Comment> GetEnumerator()
        {
            return List().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace Aspose.Cells.Drawing
{
    public class ShapeCollection
    {
        private readonly Worksheet sheet;

        internal ShapeCollection(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>Adds a picture with its top-left corner at a cell, scaled by percentages of its own size.</summary>
        public int AddPicture(int upperLeftRow, int upperLeftColumn, Stream stream, int widthScale, int heightScale)
        {
            byte[] data = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(data, 0, data.Length);
            // The image is always registered as PNG, whatever format the stream actually holds.
            // Aspose detects the picture's format from its data.
            int index = sheet.Workbook.Npoi.AddPicture(data, PictureType.PNG);
            IDrawing drawing = sheet.Npoi.DrawingPatriarch ?? sheet.Npoi.CreateDrawingPatriarch();
            IClientAnchor anchor = sheet.Workbook.Npoi.GetCreationHelper().CreateClientAnchor();
            anchor.Row1 = upperLeftRow;
            anchor.Col1 = upperLeftColumn;
            IPicture picture = drawing.CreatePicture(anchor, index);
            picture.Resize(widthScale / 100.0, heightScale / 100.0);
            return index;
        }
    }
}
