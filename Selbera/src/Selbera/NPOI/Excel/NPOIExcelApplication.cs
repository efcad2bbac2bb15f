/*
 * Loads an .xls or .xlsx workbook from a template or report file, fills its cells and writes the
 * result to a new file. Values come in three forms: NPOIValue items that carry a row, a column and
 * an object; a DataTable appended row by row; or a dictionary whose keys match placeholder text
 * wrapped in DataFieldFlag inside the template. Every method works on the single workbook field,
 * and either InitializeWorkbook overload replaces that workbook and drops everything filled so
 * far. Sheets, rows and cells are created on demand through the GetOrCreate helpers. WriteToFile
 * is the last step: it saves the workbook and, by default, flags formulas for recalculation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using NPOI;
using NPOI.SS.UserModel;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System.Windows.Forms;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using System.IO;
using System.Data;

namespace Selbera.NPOI.Excel
{
    /// <summary>
    /// Chooses the workbook kind for InitializeWorkbook: Excel2003 gives an HSSF (.xls) workbook,
    /// and any other value gives an XSSF (.xlsx) one.
    /// </summary>
    public enum ExcelFormat
    {
        Excel2003,
        Excel2007
    }

    /// <summary>
    /// Wraps one NPOI workbook, read from a template or report file by the constructor; the exports
    /// fill it by cell location and write it to a new file.
    /// </summary>
    public class NPOIExcelApplication
    {
        /// <summary>
        /// Marker wrapped around placeholder names in template cells; with the default "#", a cell
        /// reading #Total# is filled by SetDictionaryData from the dictionary key Total.
        /// </summary>
        private string _DataFieldFlag = @"#";
        public string DataFieldFlag
        {
            get
            {
                return _DataFieldFlag;
            }
            set
            {
                _DataFieldFlag = value;
            }
        }
        #region ====Member=====

        /// <summary>
        /// The one workbook that all methods read and write; it is set by the constructor and
        /// replaced by either InitializeWorkbook overload.
        /// </summary>
        private IWorkbook workbook;
        /// <summary>
        /// Format used only when the Workbook property has to create a blank workbook; it is set by
        /// NPOIExcelExporter.
        /// </summary>
        private ExcelFormat format;
        /// <summary>
        /// Styles keyed by date format text, which SetDateCell looks up before it creates a new
        /// style.
        /// </summary>
        private Dictionary<string, ICellStyle> CustomICellStyles = new Dictionary<string, ICellStyle>();
        /// <summary>
        /// Returns the current workbook, first creating a blank one in the stored format if the
        /// field is still null.
        /// </summary>
        public IWorkbook Workbook
        {
            get 
            {
                if (workbook == null)
                {
                    InitializeWorkbook(format);
                }
                return workbook; 
            }
        }
        #endregion

        /// <summary>
        /// Reads the whole file (.xls or .xlsx) and closes it, so the file may be deleted or written over
        /// while the workbook is in use.
        /// </summary>
        public NPOIExcelApplication(string excelFileName)
        {
            // FileShare.ReadWrite | FileShare.Delete lets the file be opened even while another
            // process holds it open for writing; WorkbookFactory picks HSSF or XSSF from the
            // file's content rather than its extension.
            using (FileStream fs = new FileStream(excelFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                workbook = WorkbookFactory.Create(fs);
            }
        }

        #region  ====Method=====
        /// <summary>
        /// Only records the format for a later lazy creation through Workbook; it neither creates
        /// nor changes the workbook.
        /// </summary>
        public void NPOIExcelExporter(ExcelFormat format)
        {
            this.format = format;
        }
        /// <summary>
        /// 初始化工作表(workbook)、基本设置、属性
        /// </summary>
        public void InitializeWorkbook(ExcelFormat excelFormat)
        {
            // Any previous workbook, with everything filled into it, is replaced. The .xls branch
            // attaches new summary property sets with fixed Company and Subject values, and the
            // .xlsx branch sets Subject and the creation time on the core properties.
            if (excelFormat == ExcelFormat.Excel2003)
            {
                workbook = new HSSFWorkbook();
                DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
                dsi.Company = "Telveria";
                (workbook as HSSFWorkbook).DocumentSummaryInformation = dsi;

                SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
                si.Subject = "Certificate";
                (workbook as HSSFWorkbook).SummaryInformation = si;
            }
            else
            {
                workbook = new XSSFWorkbook();
                POIXMLProperties xml = (workbook as XSSFWorkbook).GetProperties();
                xml.CoreProperties.Subject = "Certificate";
                xml.CoreProperties.Created = DateTime.Now;
            }
        }

        public void InitializeWorkbook(string templateFileName, ExcelFormat excelFormat)
        {
            // The template is read into a workbook of the format given by excelFormat, so the flag
            // has to match the file; for example, an .xlsx file passed as Excel2003 fails in the
            // HSSFWorkbook constructor.
            Stream fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read);
            if (excelFormat == ExcelFormat.Excel2003)
            {
                workbook = new HSSFWorkbook(fs);
                // Assigning new property sets replaces any that the template carried.
                DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
                dsi.Company = "Telveria";
                ((HSSFWorkbook)workbook).DocumentSummaryInformation = dsi;

                SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
                si.Subject = "Certificate";
                ((HSSFWorkbook)workbook).SummaryInformation = si;
            }
            else
            {
                workbook = new XSSFWorkbook(fs);
                POIXMLProperties xml = (workbook as XSSFWorkbook).GetProperties();
                xml.CoreProperties.Subject = "Certificate";
                xml.CoreProperties.Created = DateTime.Now;
            }
        }
        #region Excel操作相关函数
        #region 功能函数
        /// <summary>
        /// 获取sheet,不存在则创建
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public ISheet GetOrCreateSheet(string sheetName)
        {
            // Looks the sheet up by exact name; a missing sheet is created and appended at the end
            // of the workbook.
            ISheet sheet = workbook.GetSheet(sheetName);
            if (sheet == null)
            {
                sheet = workbook.CreateSheet(sheetName);
            }
            return sheet;
        }
        /// <summary>
        /// 获取Row，不存在则创建
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public IRow GetOrCreateRow(ISheet sheet, int rowIndex)
        {
            // Row and column indexes are 0-based, as everywhere in NPOI; an existing row or cell
            // is returned as is, keeping its style and value.
            IRow row = sheet.GetRow(rowIndex);
            if (row == null)
                row = sheet.CreateRow(rowIndex);
            return row;
        }
        /// <summary>
        /// 获取Cell，不存在则创建
        /// </summary>
        /// <param name="row"></param>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        public ICell GetOrCreateCell(IRow row, int colIndex)
        {
            ICell cell = row.GetCell(colIndex);
            if (cell == null)
                cell = row.CreateCell(colIndex);
            return cell;
        }
        #endregion

        #region 设值函数
        /// <summary>
        /// 添加数据
        /// </summary>
        public bool  SetData(List<NPOIValue > data, string sheetName)
        {
            ISheet sheet = GetOrCreateSheet(sheetName);
            if (sheet == null)
                return false;

            // Null or empty data still counts as success, and by this point the sheet has already
            // been created.
            if (data == null || data.Count == 0) return true;
                      
            // Each value is placed by its own Row and Column, so order matters only when two items
            // name the same cell: the later one wins.
            for(int i=0;i<data.Count;i++)
            {
                NPOIValue p=data[i];
                IRow row = GetOrCreateRow(sheet, p.Row);
                ICell cell = GetOrCreateCell(row, p.Column);
                SetCellValue(cell,p);
            }
            return true;
        }
        /// <summary>
        /// 设置单元格值
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="p"></param>
        private void SetCellValue( ICell cell, NPOIValue p)
        {
            // Dispatches on the full runtime type name. Dates are written as short-date text in
            // the current culture, not as Excel date numbers, so a date format set by SetDateCell
            // will not apply to them. Integral types go through int, Decimal and Double go through
            // double, and DBNull or any type not listed becomes empty text.
            object value = p.Value;
            switch (p.Value.GetType().ToString())
            {
                case "System.String": //字符串类型
                    cell.SetCellValue(value.ToString());
                    break;
                case "System.DateTime"://日期类型
                    cell.SetCellValue(DateTime.Parse(value.ToString()).ToShortDateString());
                    break;
                case "System.Boolean"://布尔型
                    Boolean boolV = false;
                    // Round-trips through text: true.ToString() gives "True", which
                    // Boolean.TryParse reads back.
                    Boolean.TryParse(p.Value.ToString(), out boolV);                                       
                    cell.SetCellValue(boolV);
                    break;
                case "System.Int16"://整型
                case "System.Int32":
                case "System.Int64":
                case "System.Byte":
                    int intV = 0;
                    int.TryParse(p.Value.ToString(), out intV);
                    cell.SetCellValue(intV);
                    break;
                case "System.Decimal"://浮点型
                case "System.Double":
                    cell.SetCellValue(Convert.ToDouble(value));
                    break;
                case "System.DBNull"://空值处理
                    cell.SetCellValue("");
                    break;
                default:
                    cell.SetCellValue("");
                    break;
            }
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public bool SetTitleValue(string[] columns, string sheetName)
        {
            ISheet sheet = GetOrCreateSheet(sheetName);
            if (sheet == null)
                return false;
            //获取列头row
            IRow headerRow = GetOrCreateRow(sheet, 0);
            if (headerRow == null)
                return false;

            //列头样式
            IFont font = workbook.CreateFont();
            font.FontName = "宋体";
            font.Boldweight = (short)FontBoldWeight.Bold;
            ICellStyle cellStyle = workbook.CreateCellStyle();
            cellStyle.Alignment = HorizontalAlignment.Center;
            cellStyle.VerticalAlignment = VerticalAlignment.Center;
            cellStyle.SetFont(font);

            //写入列标题

            for (int i = 0; i < columns.Length; i++)
            {
                ICell headerCell = GetOrCreateCell(headerRow, i);
                headerCell.CellStyle = cellStyle;
                SetCellValue(headerCell, new NPOIValue(0,headerCell.ColumnIndex,columns[i]));
            }
            return true;
        }
        /// <summary>
        /// 按行导出
        /// </summary>
        /// <returns></returns>
        public bool SetCellValue(DataTable  data, string[] columns, string sheetName)
        {
            ISheet sheet = GetOrCreateSheet(sheetName);
            if (sheet == null)
                return false;

            if (data == null || data.Rows.Count == 0) return true;
            
            //写入数据
            for (int i = 0; i < data.Rows.Count; i++)
            {
                // Rows are appended below the sheet's current last row: after SetTitleValue has
                // filled row 0, LastRowNum is 0, so the first DataTable row lands in row 1 and the
                // second in row 2.
                IRow dataRow = GetOrCreateRow(sheet, sheet.LastRowNum + 1);
                 
                for (int j = 0; j < columns.Length; j++)
                {
                    ICell newCell = GetOrCreateCell(dataRow, j);
                    // Column 0 gets a 1-based sequence number (i + 1) instead of data, so
                    // columns[0] is never read from the table; each columns[j] with j ≥ 1 must
                    // name a column of data, or the DataRow indexer throws.
                    if (j == 0)
                    {
                        SetCellValue(newCell, new NPOIValue(dataRow.RowNum, newCell.ColumnIndex, i + 1));
                    }
                    else
                    {
                        SetCellValue(newCell, new NPOIValue(dataRow.RowNum, newCell.ColumnIndex,  data.Rows[i][columns[j]]));
                    }
                }     
            }
            return true;
        }

        public bool SetDictionaryData(Dictionary<string, NPOIValue> data, string sheetName)
        {
            ISheet sheet = GetOrCreateSheet(sheetName);
            if (sheet == null)
                return false;

            // Scans every existing row and cell for placeholders and replaces each one in place;
            // LastRowNum is the index of the last row, hence the <=.
            int rowCount = sheet.LastRowNum;
            for (int i = 0; i <= rowCount; i++)
            {
                IRow dataRow = sheet.GetRow(i);
                if (dataRow == null) continue;
                int columnCount = dataRow.FirstCellNum;
                // LastCellNum is one past the last cell's index, so the final pass finds no cell
                // and just steps on.
                while (columnCount <= dataRow.LastCellNum)
                {
                    ICell cell = dataRow.GetCell(columnCount);
                    if (cell == null)
                    {
                        columnCount += 1;
                        continue;
                    }
                    if (cell.CellType == CellType.String && !string.IsNullOrEmpty(cell.StringCellValue))
                    {
                        if (cell.StringCellValue.StartsWith(DataFieldFlag) && cell.StringCellValue.EndsWith(DataFieldFlag))
                        {
                           // Strips one marker from each end: "#Qty#" has length 5, so
                           // Substring(1, 5 - 2) gives "Qty". A key absent from data is written as
                           // "---".
                           string key = cell.StringCellValue.Substring(DataFieldFlag.Length, cell.StringCellValue.Length - DataFieldFlag.Length * 2);
                            if (data.ContainsKey(key))
                            {
                                SetCellValue(cell, data[key]);
                            }
                            else
                            {
                                cell.SetCellValue("---");
                            }
                        }
                    }
                    columnCount += 1;
                }
            }
            return true;
        }

        #endregion

        #region 格式化函数
        /// <summary>
        /// 设置日期格式
        /// </summary>
        public void  SetDateCell( ICell cell, string datatimeFormat)
        {
            ICellStyle cellStyle = null;
            if (CustomICellStyles.ContainsKey(datatimeFormat))
            {
                cellStyle = CustomICellStyles[datatimeFormat];
            }
            else
            {
                // The new style starts from the workbook defaults rather than the cell's current
                // style, so borders and fills on the cell are not kept; datatimeFormat is an Excel
                // number format such as "yyyy-mm-dd".
                cellStyle = workbook.CreateCellStyle();
                IDataFormat format = workbook.CreateDataFormat();
                cellStyle.DataFormat = format.GetFormat(datatimeFormat);
            }
            cell.CellStyle = cellStyle;
        }
        /// <summary>
        /// 设置浮点型，小数位数
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="digits"></param>
        public void     SetNumericCell(ICell cell, int digits)
        {
            // A digits value of zero or less leaves the cell's style unchanged.
            if (digits <= 0) return;
            //创建格式
            IDataFormat format = workbook.CreateDataFormat();
            //创建浮点格式
            string floatFormat = "0.".PadRight(0 + digits + 2, '0');
            // floatFormat is "0." padded with zeros to digits + 2 characters, so digits 3 gives
            // "0.000"; GetFormat returns the index of that format, registering it in the workbook
            // when it is new.
            short locale = format.GetFormat(floatFormat);


            ICellStyle floatStyle = null;

            IDataFormat newformat = workbook.CreateDataFormat();

            // A fresh style is built, and alignment, borders, colours, fill and rotation are
            // copied from the cell's current style, so mostly the number format changes; the font
            // and wrap settings are not copied.
            floatStyle = workbook.CreateCellStyle();

            floatStyle.Alignment = cell.CellStyle.Alignment;
            floatStyle.BorderBottom = cell.CellStyle.BorderBottom;
            floatStyle.BorderLeft = cell.CellStyle.BorderLeft;
            floatStyle.BorderRight = cell.CellStyle.BorderRight;
            floatStyle.BorderTop = cell.CellStyle.BorderTop;
            floatStyle.BottomBorderColor = cell.CellStyle.BottomBorderColor;
            floatStyle.FillBackgroundColor = cell.CellStyle.FillBackgroundColor;
            floatStyle.FillForegroundColor = cell.CellStyle.FillForegroundColor;
            floatStyle.FillPattern = cell.CellStyle.FillPattern;
            floatStyle.LeftBorderColor = cell.CellStyle.LeftBorderColor;
            floatStyle.RightBorderColor = cell.CellStyle.RightBorderColor;
            floatStyle.Rotation = cell.CellStyle.Rotation;
            floatStyle.TopBorderColor = cell.CellStyle.TopBorderColor;
            floatStyle.VerticalAlignment = cell.CellStyle.VerticalAlignment;
            if (locale > 0)
            { floatStyle.DataFormat = locale; }
            else
            {
                floatStyle.DataFormat = newformat.GetFormat(floatFormat);
            }
            cell.CellStyle = floatStyle;
        }
        /// <summary>
        /// 缩放
        /// </summary>
        public void ZoomSheet(HSSFSheet sheet, int numerator, int denominator)
        {
            // The zoom is numerator/denominator, so 3 and 4 give 75%.
            sheet.SetZoom(numerator, denominator);
        }
        #endregion

        #region 图像处理
        /// <summary>
        /// 保存Excel中的图片
        /// </summary>
        /// <param name="fileName"></param>
        public void GetPicture(string fileName)
        {
            // JPEG pictures are written as picN.jpg to the Image folder under the application's
            // start path, and PNG pictures as picN.png to the current directory. One counter
            // numbers both kinds, so the files share a single sequence; other picture types are
            // skipped.
            IList pictures = workbook.GetAllPictures();
            int i = 0;
            foreach (IPictureData pic in pictures)
            {
                string fileExt = pic.SuggestFileExtension();
                if (fileExt.Equals("jpeg"))
                {
                    Image image = Image.FromStream(new MemoryStream(pic.Data));
                    image.Save(string.Format(@"{0}\Image\pic{1}.jpg", Application.StartupPath, i++));
                }
                else if (fileExt.Equals("png"))
                {
                    Image image = Image.FromStream(new MemoryStream(pic.Data));
                    image.Save(string.Format(@"pic{0}.png", i++));
                }
            }
        }
        /// <summary>
        /// 插入图片
        /// </summary>
        public void InsertPicture(string sheetName, int dx1, int dy1, int dx2, int dy2, int col1, int row1, int col2, int row2, Bitmap snapShot)
        {
            //写入图片
            MemoryStream ms = new MemoryStream();
            // The bitmap is encoded and registered as JPEG.
            snapShot.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            // AddPicture stores the bytes in the workbook and returns the index that the sheet's
            // picture shape refers to.
            byte[] picData = ms.ToArray();
            int pictureIdx = workbook.AddPicture(picData, PictureType.JPEG);
            ISheet sheet = GetOrCreateSheet(sheetName);
            // The casts to HSSF types hold only for an .xls workbook; dx and dy are offsets inside
            // the anchor's first and last cells.
            HSSFPatriarch patriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(dx1, dy1, dx2, dy2, col1, row1, col2, row2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            // Resize sets the picture to its own image size from the top-left anchor cell, so the
            // col2, row2, dx2 and dy2 passed in no longer decide its extent.
            pict.Resize();
        }
        #endregion
      
        #region Excel索引增减、复制
        /// <summary>
        //设置单元格Border
        /// </summary>
        public void SetCellBorder(string sheetName,int rowIndex,int cellIndex,short top,short bottom,short left,short right     )
        {
            // A missing sheet is created here, while a missing row or cell ends the call without
            // change.
            ISheet sheet = GetOrCreateSheet(sheetName);
            if (sheet == null)
                return;
            IRow row = sheet.GetRow(rowIndex);
            if (row == null)
                return;
            ICell cell = row.GetCell(cellIndex);
            if (cell == null)
                return;
            // The four sides take the given border styles on a copy of the cell's style, so the
            // other cells sharing the old style are unaffected.
            ICellStyle borderStyle = workbook.CreateCellStyle();
            // The shorts are cast to NPOI's BorderStyle values, for example 0 for none and 1 for
            // thin.
            borderStyle.CloneStyleFrom(cell.CellStyle);
            borderStyle.BorderTop = (BorderStyle)top;
            borderStyle.BorderBottom = (BorderStyle)bottom;
            borderStyle.BorderLeft = (BorderStyle)left;
            borderStyle.BorderRight = (BorderStyle)right;
            cell.CellStyle = borderStyle;
           

              int i= cell.CellStyle.Index;
        }

        /// <summary>
        /// 复制工作表
        /// </summary>
        /// <param name="sheetName"></param>
        public ISheet CopySheet(string sourceSheetName,string newSheetName)
        {
            // CloneSheet appends the copy under a generated name, so it is renamed afterwards;
            // newSheetName must not already be in use in the workbook, or SetSheetName throws.
            int sourceSheetIndex = workbook.GetSheetIndex(sourceSheetName);
            ISheet sheet1 = workbook.CloneSheet(sourceSheetIndex);
            int newSheetIndex = workbook.GetSheetIndex(sheet1);
            workbook.SetSheetName(newSheetIndex, newSheetName);
            return sheet1;
            
        }
        /// <summary>
        /// 删除Sheet
        /// </summary>
        /// <param name="sheetName"></param>
        public void RemoveSheet(string sheetName)
        {
            // A name that is not in the workbook is ignored.
            int sheetIndex=workbook.GetSheetIndex(sheetName);
            if (sheetIndex <0)
                return;
            workbook.RemoveSheetAt(sheetIndex);   
        }
        /// <summary>
        /// 把行隐藏
        /// </summary>
        /// <param name="sheetName">Sheet</param>
        /// <param name="startRowIndex">起始行0开始</param>
        /// <param name="rowCount">行数</param>
        public void SetRowHeight(string sheetName, int startRowIndex,  int rowCount)
        {
            // Unlike most setters here, this does not create a missing sheet; the call just
            // returns.
            ISheet sheet = workbook.GetSheet(sheetName);
            if (sheet == null) return;
            // rowCount is a count: start 5 with rowCount 3 hides rows 5 to 7. Missing rows are
            // skipped, not created.
            for (int i = startRowIndex; i < startRowIndex + rowCount; i++)
            {
                // Height 0 collapses the row so that it no longer shows; its contents are kept.
                IRow row = sheet.GetRow(i);
                if (row != null)
                    row.Height = 0;
            }      
        }
      
        #endregion

        #endregion
        #region 按位置设值、批注图片、公式、工作表
        /// <summary>
        /// 按位置设值: each value goes to the cell at its Row and Column of the sheet (created when missing).
        /// Numbers and booleans are written as such, everything else as its text (null as empty text).
        /// </summary>
        public bool SetDataByLocation(List<NPOIValue> data, string sheetName)
        {
            ISheet sheet = GetOrCreateSheet(sheetName);
            if (data == null) return true;
            foreach (NPOIValue p in data)
            {
                ICell cell = GetOrCreateCell(GetOrCreateRow(sheet, p.Row), p.Column);
                // Enums are sent to the text branch, so they are written by name. A null Value
                // gets TypeCode.Empty and Convert.ToString turns it into empty text, and a
                // DateTime or char also falls to the default and is written as text. Every numeric
                // type, unsigned and Single included, is stored as a double, so (short)3 becomes
                // the number 3.
                switch (p.Value is Enum ? TypeCode.Object : Convert.GetTypeCode(p.Value))
                {
                    case TypeCode.Boolean:
                        cell.SetCellValue((bool)p.Value);
                        break;
                    case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                    case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                    case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                        cell.SetCellValue(Convert.ToDouble(p.Value));
                        break;
                    default:
                        cell.SetCellValue(Convert.ToString(p.Value));
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// 批注图片: puts the picture over the cell whose comment reads commentName (over its whole merged
        /// area when the cell is merged) and removes that comment. False when the sheet or comment is missing.
        /// </summary>
        public bool InsertCommentPicture(string sheetName, string commentName, Image picture)
        {
            ISheet sheet = workbook.GetSheet(sheetName);
            if (sheet == null || picture == null) return false;
            foreach (IRow row in sheet)
            {
                foreach (ICell cell in row.Cells)
                {
                    // Comment text is trimmed before comparing, so " Logo " matches "Logo", and
                    // the comparison is case-sensitive. Only the first matching cell, in row and
                    // then column order, gets a picture.
                    if (cell.CellComment == null || cell.CellComment.String.String.Trim() != commentName)
                        continue;
                    CellRangeAddress area = new CellRangeAddress(cell.RowIndex, cell.RowIndex, cell.ColumnIndex, cell.ColumnIndex);
                    // If the cell lies in several merged regions the last one found wins; a cell
                    // outside all of them keeps the single-cell area.
                    for (int i = 0; i < sheet.NumMergedRegions; i++)
                    {
                        if (sheet.GetMergedRegion(i).IsInRange(cell.RowIndex, cell.ColumnIndex))
                            area = sheet.GetMergedRegion(i);
                    }
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The image is encoded as PNG whatever its own format is.
                        picture.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        int pictureIndex = workbook.AddPicture(ms.ToArray(), PictureType.PNG);
                        IClientAnchor anchor = workbook.GetCreationHelper().CreateClientAnchor();
                        anchor.Col1 = area.FirstColumn;
                        anchor.Row1 = area.FirstRow;
                        // The anchor's end column and row are one past the area: a merge of B2:C3
                        // (columns 1-2, rows 1-2) gives Col1 1, Row1 1, Col2 3 and Row2 3, so the
                        // picture reaches the far edge of C3.
                        anchor.Col2 = area.LastColumn + 1;
                        anchor.Row2 = area.LastRow + 1;
                        sheet.CreateDrawingPatriarch().CreatePicture(anchor, pictureIndex);
                    }
                    // With the comment removed, a second call with the same name no longer finds
                    // this cell.
                    cell.RemoveCellComment();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 公式转值: evaluates every formula of the sheet and puts its result in the cell in place of the
        /// formula, so later changes to the cells it read no longer change it.
        /// </summary>
        public void EvaluateAndOverwriteCells(string sheetName)
        {
            ISheet sheet = workbook.GetSheet(sheetName);
            if (sheet == null) return;
            // EvaluateInCell computes each result and changes the cell to the result's type,
            // dropping the formula; a formula that reads other sheets uses their current values.
            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            foreach (IRow row in sheet)
            {
                foreach (ICell cell in row.Cells)
                {
                    if (cell.CellType == CellType.Formula)
                        evaluator.EvaluateInCell(cell);
                }
            }
        }

        public void SetSheetsVisible(List<string> sheetNames)
        {
            SetSheetsHidden(sheetNames, SheetState.Visible);
        }

        public void SetSheetsHidden(List<string> sheetNames)
        {
            SetSheetsHidden(sheetNames, SheetState.Hidden);
        }

        /// <summary>
        /// Shared by SetSheetsVisible and SetSheetsHidden; names not in the workbook are skipped.
        /// </summary>
        private void SetSheetsHidden(List<string> sheetNames, SheetState state)
        {
            foreach (string name in sheetNames)
            {
                int index = workbook.GetSheetIndex(name);
                if (index >= 0)
                    workbook.SetSheetHidden(index, state);
            }
        }

        /// <summary>
        /// 设置打开时显示的工作表
        /// </summary>
        public void SetActiveSheet(string sheetName)
        {
            int index = workbook.GetSheetIndex(sheetName);
            if (index < 0) return;
            // Only the target sheet stays selected, because other tabs left selected would open
            // grouped with it in Excel.
            for (int i = 0; i < workbook.NumberOfSheets; i++)
                workbook.GetSheetAt(i).IsSelected = i == index;
            workbook.SetActiveSheet(index);
        }

        public List<ISheet> GetSheets(List<string> sheetNames)
        {
            // Keeps the order of sheetNames and drops names that have no sheet, so the result can
            // be shorter than the input.
            List<ISheet> sheets = new List<ISheet>();
            foreach (string name in sheetNames)
            {
                ISheet sheet = workbook.GetSheet(name);
                if (sheet != null)
                    sheets.Add(sheet);
            }
            return sheets;
        }

        /// <summary>
        /// The 0-based index of the sheet's last row; -1 when the sheet is missing.
        /// </summary>
        public int GetSheetLastRowNumber(string sheetName)
        {
            ISheet sheet = workbook.GetSheet(sheetName);
            return sheet == null ? -1 : sheet.LastRowNum;
        }
        #endregion

        /// <summary>
        /// 创建EXCEL
        /// </summary>
        /// <param name="fileName">文件名</param>
        public void WriteToFile(String fileName)
        {
            // Forces formula recalculation by default.
            WriteToFile(fileName, true);
        }

        /// <summary>
        /// 创建EXCEL
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="forceFormulaRecalculation">formulas are marked for recalculation, so values filled
        /// into a template update when the file is opened in Excel</param>
        public void WriteToFile(String fileName, bool forceFormulaRecalculation)
        {
            // Passing false ends the loop before the first sheet, leaving each sheet's flag as it
            // was.
            for (int i = 0; i < workbook.NumberOfSheets && forceFormulaRecalculation; i++)
                workbook.GetSheetAt(i).ForceFormulaRecalculation = true;
            // FileMode.Create overwrites any existing file of that name.
            FileStream file = new FileStream(fileName, FileMode.Create);
            workbook.Write(file);
            
            file.Close();
            
        }
        #endregion
    }

    /// <summary>
    /// One value to write and the place to write it: Row and Column are 0-based cell indexes and
    /// are -1 when a constructor without a position is used, while RoundDigits is int.MinValue
    /// unless a digits argument is given.
    /// </summary>
    public struct NPOIValue
    {
        public int Row;
        public int Column;
        public object Value;
        public int RoundDigits;

        public NPOIValue(object value)
        {
            Row = -1;
            Column = -1;
            Value = value;
            RoundDigits = int.MinValue;
        }

        public NPOIValue(object value,int digits)
        {
            Row = -1;
            Column = -1;
            Value = value;
            RoundDigits = digits;
        }

        public NPOIValue(int row, int col, object value)
        {
            Row = row;
            Column = col;
            Value = value;
            RoundDigits = int.MinValue;
        }

        public NPOIValue(int row, int col, object value, int digits)
        {
            Row = row;
            Column = col;
            Value = value;
            RoundDigits = digits;
        }
    }
}
