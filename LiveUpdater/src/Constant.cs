using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace LiveUpdater
{
    /// <summary>
    /// The values of the calling program, taken from the decoded argument pairs
    /// (SoftWarePID, SoftWareFileName, SoftWareName, SoftWareVersion, SoftWareUpdatePackURL,
    /// SoftWareUpdateINIURL, SoftWareCulture, SoftWareCoverPath, SoftWareCompany).
    /// </summary>
    public class Constant
    {
        public static string SoftwareCompany = string.Empty;
        public static string SoftwareName = string.Empty;
        public static string SoftwareVersion = string.Empty;
        public static string SoftwareUpdateZipURL = string.Empty;
        public static string SoftwareINIURL = string.Empty;
        public static string SoftwareCoverPath = string.Empty;
        public static string SoftwareProcessPath = string.Empty;
        public static int SoftwareProcessID = 0;

        public static void SetConstant(Dictionary<string, string> argdic)
        {
            SoftwareProcessID = int.Parse(argdic["SoftWarePID"]);
            SoftwareProcessPath = argdic["SoftWareFileName"];
            SoftwareName = argdic["SoftWareName"];
            SoftwareVersion = argdic["SoftWareVersion"];
            SoftwareUpdateZipURL = argdic["SoftWareUpdatePackURL"];
            SoftwareINIURL = argdic["SoftWareUpdateINIURL"];
            SoftwareCoverPath = argdic["SoftWareCoverPath"];
            SoftwareCompany = argdic["SoftWareCompany"];
            //界面语言跟随调用程序
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(argdic["SoftWareCulture"]);
        }
    }
}
