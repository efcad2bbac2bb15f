/*
 * A text-entry dialog whose box can be prefilled through the second constructor; OK closes it with
 * a true result and Cancel with false, with no check on the text.
 */
using System.Windows;

namespace ZigBeeDemo
{
    public partial class GaugeName : Window
    {
        public GaugeName()
        {
            InitializeComponent();
        }

        public GaugeName(string name)
        {
            InitializeComponent();
            txtGaugeName.Text = name;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
