/*
 * User control for the transmitter view, exposed through ITypeUControlBase. Its constructor only
 * builds the designer layout, and the show and export calls return at once without reading the
 * instrument or writing the file.
 */
using System.Windows.Forms;

namespace torlaRia.Main.Instrument.iInstrumentApp.Controls.IHPC
{
    public partial class ucTransmitter : UserControl, ITypeUControlBase
    {
        /// <summary>
        /// Placeholder panel; both interface members do nothing.
        /// </summary>
        public ucTransmitter()
        {
            InitializeComponent();
        }

        #region ITypeUControl 成员

        void ITypeUControlBase.ShowTaskData()
        {

        }

        void ITypeUControlBase.ExportTaskData(torlaRia.Main.Instrument.iInstrument instrument, string fullFileName, bool open)
        {

        }
        #endregion
    }
}
