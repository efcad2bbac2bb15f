/*
 * Declares a private delegate type, nested in the DPC2Instrument form, whose handlers take only a
 * sender object and return nothing.
 */
using System.Management;
using System.Timers;
using System.Windows.Forms;

using Selbera.Log;
using Selbera.Comm;
using Selbera.Comm.Buses;
using Selbera.Comm.USBCdc;
using Selbera.Comm.Devices.DPC_EX;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Common.Communications;

using MeterERP;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
    public partial class DPC2Instrument : System.Windows.Forms.Form
    {
        private delegate void RefreshEndEventHandle(object sender);
    }
}
