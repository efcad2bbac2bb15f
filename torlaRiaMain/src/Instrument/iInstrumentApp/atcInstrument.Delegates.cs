/*
 * Declares two private delegate types nested in the atcInstrument form class.
 */
using System.Windows.Forms;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class atcInstrument : Form
    {
        #region draw图

        private delegate void RefreshEndEventHandle(object sender);

        #endregion

        #region 树-用于图片刷新

        /// <summary>
        /// Takes the sender plus the TreeNode to be added.
        /// </summary>
        private delegate void TreeViewAddEventHandle(object sender,TreeNode data);

        #endregion
    }
}
