using System.Windows;
using System.Windows.Controls;
using LanguageSelect;

namespace EBDemo
{
    /// <summary>
    /// Interaction logic for ucLanguage.xaml
    /// </summary>
    public partial class ucLanguage : UserControl
    {
        public ucLanguage()
        {
            InitializeComponent();         
        }

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeLanguage();
        }

        private void ChangeLanguage()
        {
            bool result = SoftwareLangService.ShowLanguageDialog();
            // Nothing happens if the dialog returns false, so the current language stays in use.
            if (result)
            {
                //重启应用程序，以使用新的语言。
                // The new instance is launched on Exit, after App's handler has closed the
                // single-instance mutex, so it does not find this one still running.
                Application.Current.Exit += delegate { System.Windows.Forms.Application.Restart(); };
                Application.Current.Shutdown();
            }
        }

    }
}
