/*
 * Reports whether Excel is registered and whether its version can preview PDF. For the Office2007
 * case it runs the PDF/XPS component installer, relying on OfficeVersionHelper's registry lookups.
 */
using System;
using System.Management;
using System.IO;
namespace ZigBeeDemo
{
    public class OfficeHelper
    {
        public static bool IsExcelInstalled()
        {
            // A non-null type only shows the ProgID is registered, not that Excel starts.
            Type officeType = Type.GetTypeFromProgID("Excel.Application");
            return officeType != null;
        }

        /// <summary>
        /// 判断是否支持PDF格式预览
        /// </summary>
        /// <returns>true=支持,false不支持</returns>
        public static bool IsSupportPDFPreview()
        {
            // The OfficeVersion enum's numeric value is compared with that of Office2007, 12, the
            // major version string mapped to it.
            int excelVersion = (int)OfficeVersionHelper.GetOfficeVerson(OfficeAppType.Excel);
            if (excelVersion > (int)OfficeVersion.Office2007)
                return true;
            else if (excelVersion == (int)OfficeVersion.Office2007 && OfficeVersionHelper.IsInstallOffice2007PDFAndXPSComponent())
                return true;
            else
                return false;
        }

        public static bool IsOffice2007AndNoInstallPDFCompoents()
        {
            return OfficeVersionHelper.GetOfficeVerson(OfficeAppType.Excel) == OfficeVersion.Office2007 && !OfficeVersionHelper.IsInstallOffice2007PDFAndXPSComponent();
        }

        public static void InstallOffice2007PDFAndXPSComponent()
        {            
            // Returns quietly if the installer file is missing. Otherwise it blocks until the
            // installer process exits, without checking its exit code.
            string fileName = GlobalParameters.Office2007PDFAndXPSComponent;
            if (!File.Exists(fileName))
            { 
                return;
            }
               System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = new System.Diagnostics.ProcessStartInfo(fileName);
            p.Start();
            p.WaitForExit();
        }

        /// <summary>
        /// 检查是否安装表格组件
        /// </summary>
        public static bool CheckOfficeComponents(bool checkExcelComponenet, bool checkXls2PDFComponent)
        {
            // Ignores both flags and always returns true.
            return true;
        }
    }
}
