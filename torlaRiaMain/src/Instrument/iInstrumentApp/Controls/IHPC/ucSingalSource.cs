/*
 * A Windows Forms control that implements ITypeUControlBase explicitly, so its members can only be
 * called through an interface reference.
 */
using System.Windows.Forms;

namespace torlaRia.Main.Instrument.iInstrumentApp.Controls.IHPC
{
    public partial class ucSingalSource : UserControl, ITypeUControlBase
    {
        /// <summary>
        /// Placeholder panel; both interface members do nothing.
        /// </summary>
        public ucSingalSource()
        {
            // Builds the child controls defined in the designer file.
            InitializeComponent();
        }

        #region ITypeUControl 成员

        void ITypeUControlBase.ShowTaskData()
        {

        }

        /// <summary>
        /// The instrument, fullFileName and open arguments are ignored.
        /// </summary>
        void ITypeUControlBase.ExportTaskData(torlaRia.Main.Instrument.iInstrument instrument, string fullFileName, bool open)
        {

        }
        #endregion
    }
}
