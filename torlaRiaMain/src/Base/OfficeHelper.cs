/*
 * Answers environment checks needed for report output: whether Excel is registered, whether any
 * printer is installed, and whether the installed Excel can produce PDF. PDF support is judged
 * from the Excel version that OfficeVersionHelper reports. Office 2007 also needs a separate
 * PDF/XPS component, and InstallOffice2007PDFAndXPSComponent can run its setup.
 * CheckOfficeComponents returns true without looking at either flag.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing.Printing;
using Selbera.Comm.Resource;
using torlaRia.Main.View;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Base
{
    public class OfficeHelper
    {
        /// <summary>
        /// 是否有安装Excel
        /// </summary>
        public static bool IsExcelInstalled()
        {
            // Looks up the COM ProgID in the registry. No Excel process is started.
            Type type = Type.GetTypeFromProgID("Excel.Application");
            return type != null;
        }

        /// <summary>
        /// 是否安装打印机
        /// </summary>
        /// <returns></returns>
        public static bool IsPrinterInstalled()
        {
            // True when the system lists at least one installed printer.
            return PrinterSettings.InstalledPrinters.Count > 0;
        }

        /// <summary>
        /// 是否支持PDF预览
        /// </summary>
        /// <returns></returns>
        public static bool IsSupportPDFPreview()
        {
            OfficeVersion version = OfficeVersionHelper.GetOfficeVerson(OfficeAppType.Excel);
            // Relies on OfficeVersion values being ordered by release, so any version newer than
            // Office 2007 counts as supporting PDF. Office 2007 counts only when the PDF/XPS
            // component is installed.
            if (version > OfficeVersion.Office2007) //office2010
            {
                return true;
            }
            else if (version == OfficeVersion.Office2007 && OfficeVersionHelper.IsInstallOffice2007PDFAndXPSComponent())  //office2007
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否是office2007并且没有安装PDF插件
        /// </summary>
        /// <returns></returns>
        public static bool IsOffice2007AndNoInstallPDFCompoents()
        {
            // True only for Office 2007 without the PDF/XPS component; every other case gives
            // false.
            return OfficeVersionHelper.GetOfficeVerson(OfficeAppType.Excel) == OfficeVersion.Office2007 && !OfficeVersionHelper.IsInstallOffice2007PDFAndXPSComponent();
        }

        /// <summary>
        /// 安装Office2007PDFAndXPS插件
        /// </summary>
        public static void InstallOffice2007PDFAndXPSComponent()
        {
            string setupPath = GlobalParameters.Office2007PDFAndXPSComponent;
            // Does nothing when the setup file is absent.
            if (!File.Exists(setupPath))
            {
                return;
            }
            Process bcp = new Process();
            bcp.StartInfo = new ProcessStartInfo(setupPath);
            bcp.Start();
            // Blocks the calling thread until the installer exits.
            bcp.WaitForExit();

        }

        /// <summary>
        /// 检查安装的组件.office2007/office2010的PDF插件
        /// </summary>
        /// <param name="checkExcelComponenet">检查Excle的插件</param>
        /// <param name="checkXls2PDFComponent">检查XLS转换成PDF的插件</param>
        /// <returns></returns>
        public static bool CheckOfficeComponents(bool checkExcelComponenet = true, bool checkXls2PDFComponent = true)
        {
            return true;
        }
    }
}
