/*
 * Produces report output: it embeds a WPF bitmap into an existing .xls workbook and converts a
 * workbook to PDF. ExportImageToExcel loads the workbook with NPOI, anchors the picture on a named
 * sheet and rewrites the file. It then reopens the file through an Excel application wrapper, adds
 * the same image as a comment picture on the report template sheet, and writes the file again. The
 * two private helpers turn the BitmapSource into a GDI+ bitmap and then into BMP bytes.
 * ThreadTransferType is a small holder for a description path and a PDF flag.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.IO;
using System.Linq;
using Selbera.Comm.Resource;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Base
{
    public class ExportHelper
    {
        /// <summary>
        /// Guards the lazy creation of the single instance. The lock is public, so any outside code
        /// that locks on it also contends with the Instance getter.
        /// </summary>
        public static readonly object locker = new object();
        private static ExportHelper _Instance;
        public static ExportHelper Instance
        {
            get
            {
                lock (locker)
                {
                    if(_Instance == null)
                    {
                        _Instance = new ExportHelper();
                    }
                }
               return _Instance;
            }
        }

        private ExportHelper()
        { }

        /// <summary>
        /// The file at fileName must already exist as an .xls workbook that contains sheetName. An
        /// error at any step is logged and swallowed, so the caller gets no signal that the export
        /// failed.
        /// </summary>
        public void ExportImageToExcel(string fileName, string sheetName, System.Windows.Media.Imaging.BitmapSource snapShotPressure)
        {
            try
            {
                HSSFWorkbook hssfworkbook;
                // The whole workbook is read into memory and the stream is closed at the end of
                // this block, so the file can be deleted and recreated below.
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read,FileShare.Delete))
                {
                    hssfworkbook = new HSSFWorkbook(file);
                }

                ISheet sheet = hssfworkbook.GetSheet(sheetName);
                IDrawing drawing = sheet.CreateDrawingPatriarch();

                byte[] bytes = GetByteFromBitmap(GetBitmapFromBitmapSource(snapShotPressure));
                HSSFClientAnchor anchor = null;
                // Anchors the picture from column 0, row 14 to column 7, row 30, with zero
                // offsets. Resize below then sets the picture back to its own size, starting from
                // that top-left cell.
                anchor = new HSSFClientAnchor(0, 0, 0, 0, (short)0, 14, (short)7, 30);
                anchor.AnchorType = AnchorType.MoveAndResize;

                int pictureIndex = 0;
                // If AddPicture fails with a FIPS error raised from the MD5 provider, FixFIPS is
                // applied and the add is tried once more. Any other exception is swallowed here,
                // and pictureIndex stays 0.
                try
                {
                    pictureIndex = hssfworkbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.DIB);
                }
                catch (Exception e)
                {
                    if (e.Message.Contains("FIPS") && e.StackTrace.Contains("MD5CryptoServiceProvider"))
                    {
                        GlobalParameters.FixFIPS();
                        pictureIndex = hssfworkbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.DIB);
                    }
                }
                HSSFPicture picture = (HSSFPicture)drawing.CreatePicture(anchor, pictureIndex);
                picture.Resize();

                //当报告报表中含有图表时
                System.IO.File.Delete(fileName);
                // The old file is deleted first, so the newly written workbook fully replaces its
                // contents.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                {
                    hssfworkbook.Write(fileStream);
                    fileStream.Close();
                }

                //保存图片数据
                Selbera.NPOI.Excel.NPOIExcelApplication excelPageLayoutHelper = new torlaRia.helper.iNPOIExcelApplication(fileName);
                
                // The file is deleted again after the wrapper has been constructed from it, and
                // WriteToFile below recreates the file with the comment picture.
                System.IO.File.Delete(fileName);
                // The bitmap is converted a second time to get a System.Drawing.Image for the
                // comment picture.
                System.Drawing.Image img = System.Drawing.Image.FromStream(new System.IO.MemoryStream(GetByteFromBitmap(GetBitmapFromBitmapSource(snapShotPressure))));
                excelPageLayoutHelper.InsertCommentPicture(MergeExportGloblePara.TempletSheetReportName, MergeExportGloblePara.PressureChartComment, img);
                excelPageLayoutHelper.WriteToFile(fileName);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        /// <summary>
        /// XLS转换成PDF
        /// </summary>
        /// <param name="sourcePath">excle的路径</param>
        /// <param name="targetPath">pdf的路径</param>
        /// <returns></returns>
        public static bool XLSConvertToPDF(string sourcePath, string targetPath)
        {
            try
            {
                AsposeHelper helper = new AsposeHelper(sourcePath);
                helper._workbook.CalculateFormula();
                helper._workbook.Save(targetPath);
                return true;
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return false;
            }

        }

        /// <summary>
        /// Saves the bitmap in BMP format to memory. The same bytes go to AddPicture as DIB and to
        /// Image.FromStream.
        /// </summary>
        private static byte[] GetByteFromBitmap(System.Drawing.Bitmap bmp)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            return ms.ToArray();
        }

        /// <summary>
        /// Copies the pixels straight into a 32bpp premultiplied ARGB bitmap. CopyPixels does not
        /// convert formats, so the source must already use four bytes per pixel. Int32Rect.Empty
        /// copies the whole source, and the buffer size is height times stride. For example, a
        /// 100x50 image has a stride of 400 and a buffer of 20000 bytes.
        /// </summary>
        private static System.Drawing.Bitmap GetBitmapFromBitmapSource(System.Windows.Media.Imaging.BitmapSource bmpSource)
        {
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(bmpSource.PixelWidth,
            bmpSource.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty,
            bmp.Size), System.Drawing.Imaging.ImageLockMode.WriteOnly,
            System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            bmpSource.CopyPixels(System.Windows.Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
            bmp.UnlockBits(data);

            return bmp;
        }
    }

    /// <summary>
    /// A plain holder that pairs a description path with a flag saying whether the output is a PDF.
    /// </summary>
    public class ThreadTransferType
    { 
       private string _DescribtionPath;

        public string DescribtionPath
        {
            get { return _DescribtionPath; }
            set { _DescribtionPath = value; }
        }

        private bool _IsPDF;

        public bool IsPDF
        {
            get { return _IsPDF; }
            set { _IsPDF = value; }
        }
    }
}
