using System.Windows.Forms;
namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class iPGC2Instrument : Form
    {
        // 委托
        private delegate void RefreshEndEventHandle(object sender);
    }
}
