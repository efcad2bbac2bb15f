// Part of the Aspose.Cells replacement: Workbook.Save to .pdf. Each visible sheet's used area (or its print area) is
// drawn on A4 pages through PDFsharp: cell texts as their number formats show them, merged cells as one box, cell
// borders, and the sheet's pictures; when the columns are wider than the page they are scaled to fit its width.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Aspose.Cells
{
    internal static class PdfRenderer
    {
        /// <summary>
        /// The margin is a fixed half inch on every side, where Aspose.Cells uses the margins in
        /// the sheet's PageSetup.
        /// </summary>
        private const double Margin = 36;

        public static void Save(Workbook workbook, string fileName)
        {
            SystemFontResolver.Register();
            DataFormatter formatter = new DataFormatter();
            using (PdfDocument document = new PdfDocument())
            {
                foreach (Worksheet sheet in workbook.Worksheets)
                {
                    if (!sheet.IsVisible) continue;
                    RenderSheet(document, sheet, formatter);
                }
                if (document.PageCount == 0) document.AddPage();
                document.Save(fileName);
            }
        }

        private static void RenderSheet(PdfDocument document, Worksheet sheet, DataFormatter formatter)
        {
            ISheet npoi = sheet.Npoi;
            int lastRow = sheet.Cells.MaxDataRow;
            int lastCol = sheet.Cells.MaxDataColumn;
            List<IPicture> pictures = Pictures(npoi);
            foreach (IPicture picture in pictures)
            {
                lastRow = Math.Max(lastRow, picture.ClientAnchor.Row2);
                lastCol = Math.Max(lastCol, picture.ClientAnchor.Col2);
            }
            string area = sheet.PageSetup.PrintArea;
            if (!string.IsNullOrEmpty(area) && area.Contains(":"))
            {
                CellRangeAddress range = CellRangeAddress.ValueOf(area);
                lastRow = range.LastRow;
                lastCol = range.LastColumn;
            }
            if (lastRow < 0 || lastCol < 0) return;

            double[] colX = new double[lastCol + 2];
            for (int c = 0; c <= lastCol; c++)
            {
                colX[c + 1] = colX[c] + npoi.GetColumnWidthInPixels(c) * 0.75;
            }
            // Pages are always A4 portrait here; Aspose.Cells takes the paper size and orientation
            // from PageSetup.
            double pageWidth = XUnit.FromMillimeter(210).Point;
            double pageHeight = XUnit.FromMillimeter(297).Point;
            // Wide sheets are shrunk to the page width here, while Aspose.Cells follows the page
            // setup's scaling and by default moves columns that do not fit onto further pages.
            double scale = Math.Min(1, (pageWidth - 2 * Margin) / Math.Max(colX[lastCol + 1], 1));

            // Rows go onto pages top to bottom; a row that does not fit starts a new page.
            double[] rowY = new double[lastRow + 1];
            double[] rowBottom = new double[lastRow + 1];
            int[] rowPage = new int[lastRow + 1];
            int page = 0;
            double y = 0;
            for (int r = 0; r <= lastRow; r++)
            {
                IRow row = npoi.GetRow(r);
                double h = (row == null ? npoi.DefaultRowHeightInPoints : row.HeightInPoints) * scale;
                // Only page height splits rows here; manual page breaks are ignored, which
                // Aspose.Cells honours.
                if (y + h > pageHeight - 2 * Margin && y > 0)
                {
                    page++;
                    y = 0;
                }
                rowY[r] = y;
                rowPage[r] = page;
                y += h;
                rowBottom[r] = y;
            }

            List<XGraphics> pages = new List<XGraphics>();
            for (int p = 0; p <= page; p++)
            {
                PdfPage pdfPage = document.AddPage();
                pdfPage.Width = XUnit.FromPoint(pageWidth);
                pdfPage.Height = XUnit.FromPoint(pageHeight);
                pages.Add(XGraphics.FromPdfPage(pdfPage));
            }
            try
            {
                for (int r = 0; r <= lastRow; r++)
                {
                    IRow row = npoi.GetRow(r);
                    if (row == null) continue;
                    foreach (ICell cell in row.Cells)
                    {
                        int c = cell.ColumnIndex;
                        if (c > lastCol) continue;
                        int r2 = r, c2 = c;
                        bool hidden = false;
                        for (int i = 0; i < npoi.NumMergedRegions; i++)
                        {
                            CellRangeAddress merged = npoi.GetMergedRegion(i);
                            if (!merged.IsInRange(r, c)) continue;
                            hidden = merged.FirstRow != r || merged.FirstColumn != c;
                            r2 = Math.Min(merged.LastRow, lastRow);
                            c2 = Math.Min(merged.LastColumn, lastCol);
                        }
                        if (hidden) continue;
                        XGraphics gfx = pages[rowPage[r]];
                        double bottom = rowPage[r2] == rowPage[r] ? rowBottom[r2] : pageHeight - 2 * Margin;
                        XRect box = new XRect(Margin + colX[c] * scale, Margin + rowY[r], (colX[c2 + 1] - colX[c]) * scale, bottom - rowY[r]);
                        DrawCell(gfx, cell, box, scale, formatter);
                    }
                }
                foreach (IPicture picture in pictures)
                {
                    IClientAnchor anchor = picture.ClientAnchor;
                    if (anchor.Row1 > lastRow || anchor.Col1 > lastCol) continue;
                    XGraphics gfx = pages[rowPage[anchor.Row1]];
                    double top = rowY[anchor.Row1];
                    int row2 = Math.Min(anchor.Row2, lastRow);
                    double bottom = rowPage[row2] == rowPage[anchor.Row1] ? (anchor.Row2 > lastRow ? rowBottom[row2] : rowY[row2]) : pageHeight - 2 * Margin;
                    double left = colX[anchor.Col1] * scale;
                    double right = colX[Math.Min(anchor.Col2, lastCol + 1)] * scale;
                    using (XImage image = XImage.FromStream(new MemoryStream(picture.PictureData.Data)))
                    {
                        gfx.DrawImage(image, Margin + left, Margin + top, Math.Max(right - left, 1), Math.Max(bottom - top, 1));
                    }
                }
            }
            finally
            {
                foreach (XGraphics gfx in pages) gfx.Dispose();
            }
        }

        private static void DrawCell(XGraphics gfx, ICell cell, XRect box, double scale, DataFormatter formatter)
        {
            ICellStyle style = cell.CellStyle;
            // Every border is a thin black line whatever its style and colour, and fills and font
            // colours are not drawn, unlike Aspose.Cells, which renders them.
            XPen pen = new XPen(XColors.Black, 0.5);
            if (style != null)
            {
                if (style.BorderTop != BorderStyle.None) gfx.DrawLine(pen, box.TopLeft, box.TopRight);
                if (style.BorderBottom != BorderStyle.None) gfx.DrawLine(pen, box.BottomLeft, box.BottomRight);
                if (style.BorderLeft != BorderStyle.None) gfx.DrawLine(pen, box.TopLeft, box.BottomLeft);
                if (style.BorderRight != BorderStyle.None) gfx.DrawLine(pen, box.TopRight, box.BottomRight);
            }
            string text = Cell.Format(cell, formatter);
            if (string.IsNullOrEmpty(text)) return;
            IFont font = style == null ? null : cell.Sheet.Workbook.GetFontAt(style.FontIndex);
            double size = (font == null ? 10 : font.FontHeightInPoints) * scale;
            XFontStyleEx fontStyle = font != null && font.IsBold ? XFontStyleEx.Bold : XFontStyleEx.Regular;
            XFont xfont = new XFont(font == null ? "Arial" : font.FontName, Math.Max(size, 1), fontStyle);
            XStringFormat format = XStringFormats.CenterLeft;
            HorizontalAlignment align = style == null ? HorizontalAlignment.General : style.Alignment;
            if (align == HorizontalAlignment.Center || align == HorizontalAlignment.CenterSelection) format = XStringFormats.Center;
            else if (align == HorizontalAlignment.Right || (align == HorizontalAlignment.General && cell.CellType == CellType.Numeric)) format = XStringFormats.CenterRight;
            XRect inner = new XRect(box.X + 1.5, box.Y, Math.Max(box.Width - 3, 1), box.Height);
            gfx.DrawString(text, xfont, XBrushes.Black, inner, format);
        }

        private static List<IPicture> Pictures(ISheet sheet)
        {
            List<IPicture> list = new List<IPicture>();
            HSSFPatriarch hssf = sheet.DrawingPatriarch as HSSFPatriarch;
            if (hssf != null)
            {
                foreach (HSSFShape shape in hssf.Children)
                {
                    if (shape is HSSFPicture) list.Add((HSSFPicture)shape);
                }
            }
            XSSFDrawing xssf = sheet.DrawingPatriarch as XSSFDrawing;
            if (xssf != null)
            {
                foreach (XSSFShape shape in xssf.GetShapes())
                {
                    if (shape is XSSFPicture) list.Add((XSSFPicture)shape);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Gives PDFsharp its fonts from the system's font folders (/usr/share/fonts, ~/.fonts, the Windows fonts folder):
    /// a face whose file name matches the family, else DejaVu Sans / Liberation Sans, else the first font found.
    /// </summary>
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly object sync = new object();
        private readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static void Register()
        {
            lock (sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new SystemFontResolver();
                }
            }
        }

        private SystemFontResolver()
        {
            List<string> dirs = new List<string> { "/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts") };
            string windows = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            if (!string.IsNullOrEmpty(windows)) dirs.Add(windows);
            foreach (string dir in dirs)
            {
                if (!Directory.Exists(dir)) continue;
                foreach (string file in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories))
                {
                    string ext = Path.GetExtension(file).ToLowerInvariant();
                    if (ext != ".ttf" && ext != ".otf") continue;
                    string key = Path.GetFileNameWithoutExtension(file).Replace(" ", "").Replace("_", "-");
                    if (!files.ContainsKey(key)) files.Add(key, file);
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string family = familyName.Replace(" ", "");
            string[] styled = isBold && isItalic ? new[] { "-BoldItalic", "-BoldOblique", "bi", "-Bold" } : isBold ? new[] { "-Bold", "bd" } : isItalic ? new[] { "-Italic", "-Oblique", "i" } : new[] { "", "-Regular" };
            foreach (string name in new[] { family, "DejaVuSans", "LiberationSans", "NotoSans" })
            {
                foreach (string suffix in styled)
                {
                    if (files.ContainsKey(name + suffix)) return new FontResolverInfo(name + suffix);
                }
                if (files.ContainsKey(name) || files.ContainsKey(name + "-Regular"))
                {
                    return new FontResolverInfo(files.ContainsKey(name) ? name : name + "-Regular", isBold, isItalic);
                }
            }
            foreach (string key in files.Keys)
            {
                return new FontResolverInfo(key, isBold, isItalic);
            }
            return null;
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(files[faceName]);
        }
    }
}
