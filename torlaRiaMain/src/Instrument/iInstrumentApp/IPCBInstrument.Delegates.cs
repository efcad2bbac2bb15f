/*
 * Declares two private delegate types for the main form: one for a callback run after a refresh
 * that receives only the sender, and one that also carries a TreeNode to add to a tree.
 */
using torlaRia.Main.Instrument.Common;
using torlaRia.Main.Instrument.iToolBox;
using torlaRia.Main.Instrument.Messenger;
using torlaRia.Main.Instrument.Report;
using Microsoft.Win32;
using MySampleControl;
using MySampleControl.Common;
using Qing.Forms;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Sys;
using Selbera.Core;
using Selbera.Log;
using Selbera.Serial;
using Selbera.Serial.Ports;
using NDRules;
using ICE.Tools;
using Selbera.Drivers.DriverInstaller;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.DPCEX;
using torlaRia.Main.Instrument.iInstrumentApp.DataUpdate;
using torlaRia.Main.Instrument.iInstrumentApp.CalibrateForm;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// 主窗体，放Ribbon工具之类
    /// 和该类中放的就是具体的操作实现了，
    /// CIInstrument中放一些关于仪器的属性和操作方法等。
    /// </summary>
    public partial class IPCBInstrument : Form
    {
        /// <summary>
        /// 刷新完成后执行的程序
        /// </summary>
        /// <param name="sender"></param>
        private delegate void RefreshEndEventHandle(object sender);

        /// <summary>
        /// Any method with the signature (object, TreeNode) fits this delegate; the node is passed
        /// along as the data to add.
        /// </summary>
        private delegate void TreeViewAddEventHandle(object sender, TreeNode data);
    }
}
