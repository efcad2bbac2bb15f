/*
 * A WPF dialog built in code that edits one profile entry: Globalization DefaultDirectory in the
 * file at GlobalParameters.ProfileFilePath. The box is filled from the profile when the window is
 * created. Browse replaces the text with a folder picked in the Windows Forms folder dialog. Only
 * OK writes the text back; Cancel and Esc close without saving.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZigBeeDemo
{
    /// <summary>
    /// The settings window: the folder that exports open in first (Profile [Globalization] DefaultDirectory).
    /// OK keeps the folder in the profile.
    /// </summary>
    public class CertificateDirectorySettings : Window
    {
        private readonly TextBox txtDirectory = new TextBox();

        public CertificateDirectorySettings()
        {
            this.Title = "Settings";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            txtDirectory.Width = 320;
            txtDirectory.Margin = new Thickness(5);
            txtDirectory.Text = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);

            Button btnBrowse = new Button() { Content = "...", Width = 30, Margin = new Thickness(5) };
            btnBrowse.Click += btnBrowse_Click;
            // IsDefault makes Enter act as a click on OK, which saves.
            Button btnOK = new Button() { Content = "OK", Width = 75, Margin = new Thickness(5), IsDefault = true };
            btnOK.Click += btnOK_Click;
            // IsCancel closes a window shown with ShowDialog with DialogResult false and skips
            // btnOK_Click, so nothing is saved.
            Button btnCancel = new Button() { Content = "Cancel", Width = 75, Margin = new Thickness(5), IsCancel = true };

            StackPanel folder = new StackPanel() { Orientation = Orientation.Horizontal };
            folder.Children.Add(txtDirectory);
            folder.Children.Add(btnBrowse);
            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(btnOK);
            buttons.Children.Add(btnCancel);
            StackPanel root = new StackPanel() { Margin = new Thickness(10) };
            root.Children.Add(new TextBlock() { Text = "Default directory", Margin = new Thickness(5) });
            root.Children.Add(folder);
            root.Children.Add(buttons);
            this.Content = root;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Seeding SelectedPath makes the dialog open at the folder already typed.
                dialog.SelectedPath = txtDirectory.Text;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtDirectory.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            iProfile.SetValue("Globalization", "DefaultDirectory", txtDirectory.Text, GlobalParameters.ProfileFilePath);
            // Setting DialogResult closes the window; this works only when the window was opened
            // with ShowDialog.
            this.DialogResult = true;
        }
    }
}
