/*
 * Extends NPOIExcelApplication with optional sheet protection on save and a reset of the print
 * areas. WriteToFile hides the base method with new, so protection is applied only when the call
 * goes through this type. GlobalParameters.IsLockExcel decides whether every sheet is protected
 * with the configured password before the base overload is called with true.
 */
using System;
using Selbera.NPOI.Excel;
using NPOI.SS.UserModel;
using NPOI.HSSF.Model;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using torlaRia.Main;

namespace torlaRia.helper
{
    public class iNPOIExcelApplication : NPOIExcelApplication
    {
        public iNPOIExcelApplication(string excelFileName)
            : base(excelFileName)
        {
        }

        public new void WriteToFile(string fileName)
        {
            if (GlobalParameters.IsLockExcel)
                SetProtect(GlobalParameters.LockExcelPassWord);
            base.WriteToFile(fileName, true);
        }
        public void SetProtect(string password)
        {
            // Protects every sheet, hidden ones included, with the same password.
            for (int loop = 0; loop < Workbook.NumberOfSheets; loop++)
            {
                Workbook.GetSheetAt(loop).ProtectSheet(password);
            }
        }

        public void AdjustPrintArea()
        {
            try
            {
                for (int loop = 0; loop < Workbook.NumberOfSheets; loop++)
                {
                    if(!Workbook.IsSheetHidden(loop))
                    {
                        ISheet sheet = Workbook.GetSheetAt(loop);
                        string oldPrintArea = Workbook.GetPrintArea(loop);
                        // Sets each visible sheet's print area to span columns 0 through the last
                        // cell of row 0 and rows 0 through the last row; LastCellNum is one past
                        // the last index, hence the −1. The width follows row 0 only. A sheet
                        // without a row 0 throws, and the catch then ends the loop for all later
                        // sheets.
                        sheet.Workbook.SetPrintArea(loop, 0, sheet.GetRow(0).LastCellNum - 1, 0, sheet.LastRowNum);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
    }
}
