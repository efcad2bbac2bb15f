using System.Collections.Generic;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Where the task export of the temperature consoles (ATC, PCB, RTC, UTC) writes into the template
    /// {culture}\Templates\{instrument type}\Common.xls. Everything goes to the one sheet "Report": the device,
    /// reference and environment blocks at the top (two columns each: caption, value); from row 19 the process
    /// results, one block of ProcessResultDataColCount columns per cycle starting at the cycle's column in
    /// dicCycleInt (the digital gauge's second point list five columns to its right), the totals to their right;
    /// from row 199 the switch's contact readings and their totals. The export hides every sheet and shows the
    /// report sheet its result names (process and contact, only one of them): here all three are that sheet.
    /// </summary>
    public static class ATCExcelPara
    {
        public const string SheetNameInfo = "Report";
        public const string sheetNameProcessResult = "Report";
        public const string sheetNameContactResult = "Report";
        public const string SheetNmaeBoth = "Report";
        public const string SheetNmaeOnlyProcessResult = "Report";
        public const string SheetNmaeOnlyContactResult = "Report";

        public const int DeviceInfoStartRowIndex = 1;
        public const int DeviceInfoStartColIndex = 0;
        public const int DeviceInfoColCount = 2;
        public const int ReferenceInfoStartRowIndex = 1;
        public const int ReferenceInfoStartColIndex = 2;
        public const int ReferenceInfoColCount = 2;
        public const int EnvironmentInfoStartRowIndex = 8;
        public const int EnvironmentInfoStartColIndex = 2;
        public const int EnvironmentInfoColCount = 2;

        public const int ProcessResultSheetCyRowIndex = 20;
        public const int ProcessResultDataColCount = 5;
        public const int ProcessResultTotalDataColIndex = 100;

        public const int ContactTotalResultSheetCyRowIndex = 200;
        public const int ContactResultDataColIndex = 0;
        public const int ContactResultDataColCount = 5;
        public const int ContactResultSheetCyRowIndex = 200;
        public const int ContactTotalResultDataColIndex = 6;
        public const int ContactResultTotalDataColCount = 5;

        /// <summary>
        /// The first column of each cycle's block, by the cycle number as text ("1" to "10").
        /// </summary>
        public static readonly Dictionary<string, int> dicCycleInt = new Dictionary<string, int>
        {
            { "1", 0 }, { "2", 10 }, { "3", 20 }, { "4", 30 }, { "5", 40 },
            { "6", 50 }, { "7", 60 }, { "8", 70 }, { "9", 80 }, { "10", 90 }
        };
    }
}
