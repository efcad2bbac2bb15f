/*
 * Declares two private delegate types inside the partial rtcInstrument form: one whose signature
 * takes only a sender object, and one that also takes a TreeNode.
 */
using torlaRia.Main.Commucation;
using torlaRia.Main.Common;
using torlaRia.Main.iInstrumentAppConfig;
using torlaRia.Main.Service;
using Log;
using System.Windows.Forms;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Devices.DPSEX;
using Selbera.Comm.Devices.PGC2;
using Selbera.Comm.Devices.LANTAFEN;



namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class rtcInstrument : System.Windows.Forms.Form
    {
        /// <summary>
        /// 更新信息RefreshEnd事件代理
        /// </summary>
        private delegate void RefreshEndEventHandle(object sender);
        /// <summary>
        /// Any method returning void with parameters (object, TreeNode) can be wrapped in this
        /// delegate, so a tree node travels with its sender.
        /// </summary>
        private delegate void TreeViewAddEventHandle(object sender, TreeNode data);
    }
}
