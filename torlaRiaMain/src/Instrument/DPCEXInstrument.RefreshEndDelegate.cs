/*
 * Adds to the DPCEXInstrument form a private delegate type whose handlers receive only the sending
 * object and return nothing, carrying no event data.
 */
using Selbera.Domain;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices.DPCEX;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;

using System.Windows.Media.Animation;

using Selbera.Comm.Core.Common;
using System.Windows.Forms;
using torlaRia.Main.BackStage;

namespace torlaRia.Main.Instrument
{
    public partial class DPCEXInstrument : Form
    {
        private delegate void RefreshEndEventHandle(object sender);
    }
}
