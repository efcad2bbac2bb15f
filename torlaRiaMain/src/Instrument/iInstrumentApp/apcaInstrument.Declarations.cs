/*
 * Shared constants for the barometric altitude formula, a cache folder path and two delegate types
 * used by the partial form.
 */
using System.Windows.Forms;
using torlaRia.Basis;
using torlaRia.Tool;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class apcaInstrument : Form
    {
        #region 气压计高度的换算数据
        /// <summary>
        /// 根据ICAO国际标准大气处理
        /// H=(To/L)*((P/Po)^((R*L)/(g*M)))-(To/L)
        /// To=288.15,
        /// L=-0.0065,
        /// Po=1013.25，单位百帕
        /// </summary>
        static double To = 288.15;
        /// <summary>
        /// Negative, so To/L is about -44330.8; when P equals Po the formula's two terms cancel and
        /// height comes out as zero.
        /// </summary>
        static double L = -0.0065;
        static double Po = 1013.25; // 单位为百帕
        static double N = 5.25588;
        static double MToF = 3.28084;
        #endregion
        /// <summary>
        /// Set once, when the class is first used, by appending a backslash and the folder name to
        /// the roaming data directory.
        /// </summary>
        private static string CACHE_FILE_PATH = GlobalParameters.SoftwareAppDataRoamingDirectoryPath + @"\CacheFiles";

        delegate void RefreshEndEventHandle(object sender);
        delegate void TreeViewAddEventHandle(object sender, TreeNode data);
    }
}
