/*
 * Holds the settings for a merged data-log export to Excel: a file path and sheet count for each
 * instance, plus static names for template sheets, chart comment markers and sheet-name suffixes.
 * All derived sheet names come from the file name in FilePath, so they change whenever FilePath
 * changes.
 */
using System.Collections.Generic;
using torlaRia.Main.Data;
using Selbera.Comm.Devices.DPCEX;
using Selbera.NPOI.Excel;
using System.IO;
using System.Windows.Forms;
using torlaRia.Main.Resource;
using torlaRia.board;

namespace torlaRia.Main
{
    public class MergeExportGloblePara
    {
        public string FilePath { get; set; }
        public int DataSheetNum { get; set; }
        private string _sheetNameBase;
        public string SheetNameBase
        {
            // Returns the file name of FilePath, extension included. A null or malformed path is
            // caught and gives an empty string.
            get
            {
                try
                {
                    FileInfo info = new FileInfo(FilePath);
                    return info.Name;
                }
                catch
                {
                    return "";
                }
            }
            set { _sheetNameBase = value; }
        }
        /// <summary>
        /// For example, a FilePath ending in "a.xls" gives "a.xlsData" here and "a.xlsReport" on
        /// the next line.
        /// </summary>
        public string SheetDataNameBase { get { return SheetNameBase + SheetDataNameEnd; } }
        public string SheetReportName { get { return SheetNameBase + SheetReportNameEnd; } }
        public static int RaiseTimesForMulti = 25;
        public static string MergeExportFNStart = "MergeDataLog";
        public static string PressureChartComment = "PressureChart";
        public static string TemperatureChartComment = "TemperatureChart";
        public static List<string> ListTempletSheetName = new List<string>()
        {
            "Sheet0",
            "Sheet2","Sheet3","Sheet4","Sheet5","Sheet6",
            "Sheet7","Sheet8","Sheet9","Sheet10"
        };


        /// <summary>
        /// Five chart markers are used for the multi export, and the UTC list below has seven.
        /// </summary>
        public static List<string> ListCommentContentForMulti = new List<string>() { "Chart1", "Chart2", "Chart3", "Chart4", "Chart5" };
        public static List<string> ListCommentContentForMultiUTC = new List<string>() { "Chart1", "Chart2", "Chart3", "Chart4", "Chart5", "Chart6", "Chart7" };
        //基础模板，压力校验
        public static string PressureSheetReportName = "Certificate";
       public static string TempletSheetReportName = "Report";
        public static string TempletSheetDataName = "Sheet1";
        public static string SheetDataNameEnd = "Data";
        public static string SheetReportNameEnd = "Report";
    }

}
