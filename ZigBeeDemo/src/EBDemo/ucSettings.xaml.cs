/*
 * A settings control whose toggle button opens the certificate directory settings window as a
 * modal dialog.
 */
using System.Windows;
using System.Windows.Controls;
using ZigBeeDemo;

namespace EBDemo
{
    /// <summary>
    /// Interaction logic for ucSettings.xaml
    /// </summary>
    public partial class ucSettings : UserControl
    {
        public ucSettings()
        {
            InitializeComponent();          
        }

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            CertificateDirectorySettings settings_window = new CertificateDirectorySettings();
            // Blocks until the window closes; the dialog result is not used.
            settings_window.ShowDialog();
        }

    }
}
