/*
 * Builds .xls workbooks with NPOI from recorded pressure and temperature data. One path takes
 * separator-delimited text lines and spreads them over LogData sheets of at most 65000 rows. In
 * the same call it appends a UUTInfo sheet describing the device and writes the file. The
 * PressureData overloads only add sheets to a workbook the caller owns, optionally with a chart
 * picture, so the caller adds every sheet first and then saves with WriteToExcel. All data sheets
 * share one five-column layout of time, pressure, unit, temperature and interval, with centered
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Data.OleDb;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.Properties;
using NPOI.POIFS.Common;
using MeterERP;

using Aspose.Cells;

namespace ZigBeeDemo
{
    public class Excel
    {
        /// <summary>
        /// Sheets are numbered from 0. For example, 130001 lines give LogData(0) and LogData(1)
        /// with 65000 lines each and LogData(2) with one line. An empty array still produces one
        /// header-only sheet. The file at fileName is created or overwritten.
        /// </summary>
        public void ExportExcel(string fileName, string[] contents,
            string currentInfoListSeparator, string temperatureUnit, Node node, string customName)
        {
            HSSFWorkbook hssfWorkbook = new HSSFWorkbook();

            //为防止工作表名称不合法，这里使用数字来代表每个表的名字
            int singleSheetRow = 65000;
            // Chunks are taken from the front of a copy, so line order is kept across sheets. Each
            // chunk of 65000 rows plus the header row stays under the 65536-row limit of an .xls
            // sheet.
            List<string> lstRawString = contents.ToList();
            List<string[]> lstSplited = new List<string[]>();
            while (true)
            {
                if (lstRawString.Count <= singleSheetRow)
                {
                    lstSplited.Add(lstRawString.ToArray());
                    break;
                }
                else
                {
                    string[] splited = lstRawString.GetRange(0, singleSheetRow).ToArray();
                    lstSplited.Add(splited);
                    lstRawString.RemoveRange(0, singleSheetRow);
                }
            }

            for (int i = 0; i < lstSplited.Count; i++)
            {
                // The private sheet writer is chosen because the last argument is the workbook.
                ExportExcel(string.Format("LogData({0})", i), lstSplited[i], currentInfoListSeparator, temperatureUnit, hssfWorkbook);
            }

            //表格中增加UUTInfo
            ExportExcel(hssfWorkbook, node, customName);

            // Writing happens only after every sheet, including UUTInfo, has been added.
            FileStream file = new FileStream(fileName, FileMode.Create);
            hssfWorkbook.Write(file);
            file.Close();
        }

        /// <summary>
        /// 根据指定名称创建Sheet，然后将数据写入Sheet
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="contents"></param>
        /// <param name="currentInfoListSeparator"></param>
        /// <param name="temperatureUnit"></param>
        /// <param name="hssfWorkbook"></param>
        private void ExportExcel(string sheetName, string[] contents,
            string currentInfoListSeparator, string temperatureUnit, HSSFWorkbook hssfWorkbook)
        {
            //创建指定名称的表格
            NPOI.HSSF.UserModel.HSSFSheet hssfsheet = (NPOI.HSSF.UserModel.HSSFSheet)hssfWorkbook.CreateSheet(sheetName);
            hssfsheet.FitToPage = false;
            //创建单元格，并设置值表头 设置表头居中 
            NPOI.HSSF.UserModel.HSSFCellStyle style = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfWorkbook.CreateCellStyle();
            //创建一个居中格式
            style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            // Row 0 is the header. Column widths are given in 1/256 of a character, so 20 * 256 is
            // about 20 characters wide. The temperature header shows the unit passed in.
            NPOI.HSSF.UserModel.HSSFRow hssfrow1 = (NPOI.HSSF.UserModel.HSSFRow)hssfsheet.CreateRow(0);
            //创建单元格并设置单元格内容
            hssfrow1.CreateCell(0).SetCellValue(Properties.Resources.ChartView_HorizontialTitle);
            hssfsheet.SetColumnWidth(0, 20 * 256);
            hssfrow1.GetCell(0).CellStyle = style;
            hssfrow1.CreateCell(1).SetCellValue(Properties.Resources.PressureHeader);
            hssfsheet.SetColumnWidth(1, 10 * 256);
            hssfrow1.GetCell(1).CellStyle = style;
            hssfrow1.CreateCell(2).SetCellValue(Properties.Resources.ChartView_Unit);
            hssfsheet.SetColumnWidth(2, 8 * 256);
            hssfrow1.GetCell(2).CellStyle = style;
            hssfrow1.CreateCell(3).SetCellValue(Properties.Resources.TemperatureHeader + "(" + temperatureUnit + ")");
            hssfsheet.SetColumnWidth(3, 17 * 256);
            hssfrow1.GetCell(3).CellStyle = style;
            hssfrow1.CreateCell(4).SetCellValue(Properties.Resources.ChartView_Interval);
            hssfsheet.SetColumnWidth(4, 11 * 256);
            hssfrow1.GetCell(4).CellStyle = style;

            // Row k mirrors line k-1, so a skipped line leaves an empty row instead of moving
            // later rows up.
            for (int k = 1; k <= contents.Length; k++)
            {
                // Empty entries are removed, so two adjacent separators count as one. A line with
                // fewer than five non-empty fields is skipped, and fields after the fifth are
                // ignored.
                string[] strarray = contents[k - 1].Split(new string[] { currentInfoListSeparator }, StringSplitOptions.RemoveEmptyEntries);
                if (strarray.Length < 5)
                {
                    continue;
                }
                NPOI.HSSF.UserModel.HSSFRow rowtemp = (NPOI.HSSF.UserModel.HSSFRow)hssfsheet.CreateRow(k);

                for (int i = 0; i < strarray.Length; i++)
                {
                    // Columns 0 and 2 stay text. Columns 1 and 3 become numbers through
                    // StringToDouble, which gives 0 when the text does not parse. Column 4 becomes
                    // an integer through StringToInt.
                    switch (i)
                    {
                        case 0:
                        case 2:
                            rowtemp.CreateCell(i).SetCellValue(strarray[i]);
                            break;
                        case 1:
                        case 3:
                            rowtemp.CreateCell(i).SetCellValue(StringToDouble(strarray[i]));
                            break;
                        case 4:
                            rowtemp.CreateCell(i).SetCellValue(StringToInt(strarray[i]));
                            break;
                    }
                }
                for (int l = 0; l < 5; l++)
                {
                    // All five cells exist here, because only lines with at least five fields
                    // reach this loop.
                    hssfsheet.GetRow(k).GetCell(l).CellStyle = style;
                }
            }
        }

        /// <summary>
        /// 为已有的Sheet数据写入Excel
        /// </summary>
        /// <param name="hssfWorkbook"></param>
        /// <param name="sheetName"></param>
        /// <param name="pointList"></param>
        /// <param name="snapShot"></param>
        public void ExportExcel(HSSFWorkbook hssfWorkbook, string sheetName, List<PressureData> pointList, System.Drawing.Bitmap snapShot, string temperatureUnit, int digit)
        {
            // Adds one sheet per 65000 points, each carrying the chart snapshot, to a workbook the
            // caller saves later. A single chunk keeps sheetName exactly; several chunks become
            // sheetName(1), sheetName(2) and so on. For example, 70000 points give two sheets of
            // 65000 and 5000 rows. An empty list still yields one header-only sheet with the
            // picture.
            int singleSheetRow = 65000;
            List<PressureData> list = new List<PressureData>();
            // Copying into a new list keeps RemoveRange from changing the caller's pointList. The
            // last chunk added is this copy itself.
            list.AddRange(pointList);
            List<List<PressureData>> lstSplited = new List<List<PressureData>>();
            while (true)
            {
                if (list.Count <= singleSheetRow)
                {
                    lstSplited.Add(list);
                    break;
                }
                else
                {
                    List<PressureData> splited = list.GetRange(0, singleSheetRow);
                    lstSplited.Add(splited);
                    list.RemoveRange(0, singleSheetRow);
                }
            }

            string tmpName = sheetName;
            for (int i = 0; i < lstSplited.Count; i++)
            {
                if (lstSplited.Count > 1)
                {
                    tmpName = string.Format("{0}({1})", sheetName, i + 1);
                }
                HSSFSheet hssfsheet = (HSSFSheet)hssfWorkbook.CreateSheet(tmpName);
                hssfsheet.FitToPage = false;
                HSSFCellStyle style = (HSSFCellStyle)hssfWorkbook.CreateCellStyle();
                style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                HSSFRow hssfrow = (HSSFRow)hssfsheet.CreateRow(0);
                hssfrow.CreateCell(0).SetCellValue(Properties.Resources.ChartView_HorizontialTitle);
                hssfsheet.SetColumnWidth(0, 20 * 256);
                hssfrow.GetCell(0).CellStyle = style;
                hssfrow.CreateCell(1).SetCellValue(Properties.Resources.PressureHeader);
                hssfsheet.SetColumnWidth(1, 10 * 256);
                hssfrow.GetCell(1).CellStyle = style;
                hssfrow.CreateCell(2).SetCellValue(Properties.Resources.ChartView_Unit);
                hssfsheet.SetColumnWidth(2, 8 * 256);
                hssfrow.GetCell(2).CellStyle = style;
                hssfrow.CreateCell(3).SetCellValue(Properties.Resources.TemperatureHeader + "(" + temperatureUnit + ")");
                hssfsheet.SetColumnWidth(3, 15 * 256);
                hssfrow.GetCell(3).CellStyle = style;
                hssfrow.CreateCell(4).SetCellValue(Properties.Resources.ChartView_Interval);
                hssfsheet.SetColumnWidth(4, 10 * 256);
                hssfrow.GetCell(4).CellStyle = style;

                //为单张Sheet写入数据
                List<PressureData> tmpPointList = lstSplited[i];
                // The time column is text, formatted with the profile's time format, which is read
                // once per sheet.
                string format = iProfile.GetTimeFormatStr();
                for (int j = 1; j <= tmpPointList.Count; j++)
                {
                    HSSFRow hssfrowtemp = (HSSFRow)hssfsheet.CreateRow(j);
                    hssfrowtemp.CreateCell(0).SetCellValue(tmpPointList[j - 1].DateTime.ToString(format));
                    hssfrowtemp.GetCell(0).CellStyle = style;
                    // Pressure goes through ToString, StringToDouble and RoundToString, so it is
                    // stored as a text cell with exactly digit decimals. For example, 12.3456 with
                    // digit 2 becomes "12.35". Temperature gets one decimal the same way.
                    hssfrowtemp.CreateCell(1).SetCellValue(DataConvert.RoundToString(StringToDouble(tmpPointList[j - 1].Pressure.ToString()), digit));
                    hssfrowtemp.GetCell(1).CellStyle = style;
                    hssfrowtemp.CreateCell(2).SetCellValue(tmpPointList[j - 1].Unit);
                    hssfrowtemp.GetCell(2).CellStyle = style;
                    hssfrowtemp.CreateCell(3).SetCellValue(DataConvert.RoundToString(StringToDouble(tmpPointList[j - 1].Temperature.ToString()), 1));
                    hssfrowtemp.GetCell(3).CellStyle = style;
                    hssfrowtemp.CreateCell(4).SetCellValue(tmpPointList[j - 1].Interval);
                    hssfrowtemp.GetCell(4).CellStyle = style;
                }
                //snapshot
                MemoryStream ms = new MemoryStream();
                // The bitmap is encoded to JPEG in memory so its bytes can be embedded. The same
                // picture bytes are added again for every sheet.
                snapShot.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                byte[] bytes = ms.ToArray();
                int pictureId = 0;
                try
                {
                    // The image bytes are saved and registered as JPEG.
                    pictureId = hssfWorkbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                }
                catch (Exception ex)
                {
                    // Only a failure whose message mentions FIPS and whose stack trace shows
                    // MD5CryptoServiceProvider runs GlobalParameters.FixFIPS and retries once. Any
                    // other exception is swallowed and pictureId stays 0. An exception from the
                    // retry propagates to the caller.
                    if (ex.Message.Contains("FIPS") && ex.StackTrace.Contains("MD5CryptoServiceProvider"))
                    {
                        GlobalParameters.FixFIPS();
                        pictureId = hssfWorkbook.AddPicture(bytes, NPOI.SS.UserModel.PictureType.JPEG);
                    }
                }

                HSSFPatriarch patriarch = (HSSFPatriarch)hssfsheet.CreateDrawingPatriarch();
                // NPOI anchor arguments are dx1, dy1, dx2, dy2, col1, row1, col2, row2. The
                // picture therefore spans from column 0, row 5 to column 7, row 23, over the data
                // rows.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 260, 175, 0, 5, 7, 23);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureId);
            }
        }

        public void ExportExcel(HSSFWorkbook hssfWorkbook, string sheetName, List<PressureData> pointList, string temperatureUnit, int digit)
        {
            // Matches the snapshot overload but adds no picture. Points are split into chunks of
            // 65000, sheetName is kept for one chunk and numbered from 1 otherwise, and pressure
            // and temperature are rounded to digit and one decimals, all as text cells.
            int singleSheetRow = 65000;
            List<PressureData> list = new List<PressureData>();
            list.AddRange(pointList);
            List<List<PressureData>> lstSplited = new List<List<PressureData>>();
            while (true)
            {
                if (list.Count <= singleSheetRow)
                {
                    lstSplited.Add(list);
                    break;
                }
                else
                {
                    List<PressureData> splited = list.GetRange(0, singleSheetRow);
                    lstSplited.Add(splited);
                    list.RemoveRange(0, singleSheetRow);
                }
            }

            string tmpName = sheetName;
            for (int i = 0; i < lstSplited.Count; i++)
            {
                if (lstSplited.Count > 1)
                {
                    tmpName = string.Format("{0}({1})", sheetName, i + 1);
                }
                HSSFSheet hssfsheet = (HSSFSheet)hssfWorkbook.CreateSheet(tmpName);
                hssfsheet.FitToPage = false;
                HSSFCellStyle style = (HSSFCellStyle)hssfWorkbook.CreateCellStyle();
                style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                HSSFRow hssfrow = (HSSFRow)hssfsheet.CreateRow(0);
                hssfrow.CreateCell(0).SetCellValue(Properties.Resources.ChartView_HorizontialTitle);
                hssfsheet.SetColumnWidth(0, 20 * 256);
                hssfrow.GetCell(0).CellStyle = style;
                hssfrow.CreateCell(1).SetCellValue(Properties.Resources.PressureHeader);
                hssfsheet.SetColumnWidth(1, 10 * 256);
                hssfrow.GetCell(1).CellStyle = style;
                hssfrow.CreateCell(2).SetCellValue(Properties.Resources.ChartView_Unit);
                hssfsheet.SetColumnWidth(2, 8 * 256);
                hssfrow.GetCell(2).CellStyle = style;
                hssfrow.CreateCell(3).SetCellValue(Properties.Resources.TemperatureHeader + "(" + temperatureUnit + ")");
                hssfsheet.SetColumnWidth(3, 15 * 256);
                hssfrow.GetCell(3).CellStyle = style;
                hssfrow.CreateCell(4).SetCellValue(Properties.Resources.ChartView_Interval);
                hssfsheet.SetColumnWidth(4, 10 * 256);
                hssfrow.GetCell(4).CellStyle = style;

                //为单张Sheet写入数据
                List<PressureData> tmpPointList = lstSplited[i];
                string format = iProfile.GetTimeFormatStr();
                for (int j = 1; j <= tmpPointList.Count; j++)
                {
                    HSSFRow hssfrowtemp = (HSSFRow)hssfsheet.CreateRow(j);
                    hssfrowtemp.CreateCell(0).SetCellValue(tmpPointList[j - 1].DateTime.ToString(format));
                    hssfrowtemp.GetCell(0).CellStyle = style;
                    hssfrowtemp.CreateCell(1).SetCellValue(DataConvert.RoundToString(StringToDouble(tmpPointList[j - 1].Pressure.ToString()), digit));
                    hssfrowtemp.GetCell(1).CellStyle = style;
                    hssfrowtemp.CreateCell(2).SetCellValue(tmpPointList[j - 1].Unit);
                    hssfrowtemp.GetCell(2).CellStyle = style;
                    hssfrowtemp.CreateCell(3).SetCellValue(DataConvert.RoundToString(StringToDouble(tmpPointList[j - 1].Temperature.ToString()), 1));
                    hssfrowtemp.GetCell(3).CellStyle = style;
                    hssfrowtemp.CreateCell(4).SetCellValue(tmpPointList[j - 1].Interval);
                    hssfrowtemp.GetCell(4).CellStyle = style;
                }
            }
        }

        public void ExportExcel(HSSFWorkbook hssfWorkbook, Node node, string customName)
        {
            #region //UUTInfo
            // Adds a two-column name/value sheet with the custom name, the node code as SN, the
            // range text and the version text. Both node and node.VersionInfo must be non-null.
            HSSFSheet hssfuutinfo = (HSSFSheet)hssfWorkbook.CreateSheet("UUTInfo");
            hssfuutinfo.FitToPage = false;
            HSSFCellStyle uutstyle = (HSSFCellStyle)hssfWorkbook.CreateCellStyle();
            uutstyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

            HSSFRow hssfrow = (HSSFRow)hssfuutinfo.CreateRow(0);
            hssfrow.CreateCell(0).SetCellValue("Name");
            hssfuutinfo.SetColumnWidth(0, 20 * 256);
            hssfrow.GetCell(0).CellStyle = uutstyle;
            hssfrow.CreateCell(1).SetCellValue("Value");
            hssfuutinfo.SetColumnWidth(1, 10 * 256);
            hssfrow.GetCell(1).CellStyle = uutstyle;

            hssfrow = (HSSFRow)hssfuutinfo.CreateRow(1);
            hssfrow.CreateCell(0).SetCellValue("CustomName");
            hssfrow.GetCell(0).CellStyle = uutstyle;
            hssfrow.CreateCell(1).SetCellValue(customName);
            hssfrow.GetCell(1).CellStyle = uutstyle;

            hssfrow = (HSSFRow)hssfuutinfo.CreateRow(2);
            hssfrow.CreateCell(0).SetCellValue("SN");
            hssfrow.GetCell(0).CellStyle = uutstyle;
            hssfrow.CreateCell(1).SetCellValue(node.Code);
            hssfrow.GetCell(1).CellStyle = uutstyle;

            hssfrow = (HSSFRow)hssfuutinfo.CreateRow(3);
            hssfrow.CreateCell(0).SetCellValue("Range");
            hssfrow.GetCell(0).CellStyle = uutstyle;
            hssfrow.CreateCell(1).SetCellValue(node.RangeString);
            hssfrow.GetCell(1).CellStyle = uutstyle;

            hssfrow = (HSSFRow)hssfuutinfo.CreateRow(4);
            hssfrow.CreateCell(0).SetCellValue("Version");
            hssfrow.GetCell(0).CellStyle = uutstyle;
            hssfrow.CreateCell(1).SetCellValue(node.VersionInfo.Text);
            hssfrow.GetCell(1).CellStyle = uutstyle;
            #endregion //UUTInfo
        }

        public void WriteToExcel(string fileName, HSSFWorkbook hssfWorkbook)
        {
            // Creates or overwrites fileName and writes the whole workbook. Call it after every
            // sheet has been added.
            using (FileStream file = new FileStream(fileName, FileMode.Create))
            {
                hssfWorkbook.Write(file);
                file.Close();
            }
        }

        /// <summary>
        /// Returns 0 both for text that does not parse and for a literal 0, so the two cannot be
        /// told apart.
        /// </summary>
        private int StringToInt(string value)
        {
            int res = 0;
            if (Int32.TryParse(value, out res))
                return res;
            else
                return res;
        }

        private double StringToDouble(string value)
        {
            string numberDecimalSepartor = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Rounding places are the length from the current culture's decimal separator to the
            // end of the string, at most 15. Parsing also uses the current culture, and a failed parse gives
            // 0.
            int decimalLength = value.Length - value.IndexOf(numberDecimalSepartor);
            double res = 0.0;
            // For example, with '.' as the separator, "1.2345" has IndexOf 1, so decimalLength is
            // 5 and rounding to 5 places leaves 1.2345. Text with no separator gets Length + 1,
            // which only rounds to more places than exist.
            if (Double.TryParse(value, out res))
            {
                res = Math.Round(res, Math.Min(decimalLength, 15));
            }
            return res;
        }
    }
}
