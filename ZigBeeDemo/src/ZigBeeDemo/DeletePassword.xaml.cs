/*
 * A password dialog: OK closes it with a true dialog result only when the typed text equals a
 * fixed value, and otherwise shows a warning and leaves it open. Cancel closes it with false.
 * Pointing at the reveal button copies the masked input into a plain text box and shows it, and
 * moving away hides it again.
 */
using System.Windows;
using ZigBeeDemo.Properties;

namespace ZigBeeDemo
{
    public partial class DeletePassword : Window
    {
        public string password = string.Empty;
        public DeletePassword()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            password = pbPassword.Password;
            if (!password.Equals("218"))
            {
             MessageBox.Show(ZigBeeDemo.Properties.Resources.Password_Wrong, ZigBeeDemo.Properties.Resources.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
                DialogResult = true;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        private void btnDisplayPassword_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The text is copied fresh on each hover, so it matches whatever has been typed by
            // then.
            txtPassword.Text = pbPassword.Password;
            txtPassword.Visibility = Visibility.Visible;
        }

        private void btnDisplayPassword_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            txtPassword.Visibility = Visibility.Hidden;
        }
    }
}
