using System.Windows.Forms;

namespace LiveUpdater
{
    /// <summary>
    /// Asks whether the update is to be given up and the updater closed.
    /// </summary>
    public class ExitMSGBox
    {
        public static DialogResult ShowDial()
        {
            return MessageBox.Show("Exit the update?", "LiveUpdater", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
