/*
 * Declares two private delegate types inside the partial UTCInstrument form.
 */
#region 引用命名空间

using System.IO.Ports;
using System.Windows.Forms;
using torlaRia.Tools;

using Selbera.Comm.Common;
using Selbera.Comm.Devices.ATC;
using torlaRia.Main.MainApp;
using Selbera.Comm.Devices.Common;
using System.Management;
using Selbera.Drivers.DriverInstaller;
using torlaRia.Forms.Option;
using Selbera.Comm.Web;

#endregion
namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class UTCInstrument : Form
    {
        /// <summary>
        /// Signature for void methods that take only a sender.
        /// </summary>
        private delegate void RefreshEndEventHandle(object sender);
        /// <summary>
        /// Same shape, plus one TreeNode argument.
        /// </summary>
        private delegate void TreeViewAddEventHandle(object sender, TreeNode data);
    }
}
