/*
 * Switches a node between two refresh-rate modes. The constructor keeps the node and device, shows
 * the node's current mode and bolds the matching button. Each mode button calls SetRefershRate,
 * which updates the node's mode, confirms in a message box and re-bolds the buttons. The button
 * handler then stores the chosen time on the node.
 */
using System.Windows;
using System.Windows.Input;

namespace ZigBeeDemo
{
    public partial class RefreshRate : Window
    {
        private Node rrNode;
        private ZigBeeDevice rrDevice;
        public RefreshRate()
        {
            InitializeComponent();
        }

        public RefreshRate(Node module, ZigBeeDevice device)
        {
            InitializeComponent();
            rrNode = module;
            rrDevice = device;
            lblCurrentRefreshRateMode.Content = module.RefreshRateMode;
            // Any mode text other than NormalMode, power-down included, bolds the power-down
            // button.
            if (module.RefreshRateMode.Equals(ZigBeeDemo.Properties.Resources.NormalMode))
            {
                btnFastNormal.FontWeight = FontWeights.Bold;
                btnPowerDown.FontWeight = FontWeights.Normal;
            }
            else
            {
                btnFastNormal.FontWeight = FontWeights.Normal;
                btnPowerDown.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// Only a time of exactly 5 selects normal mode, and any other value selects power-down. So
        /// 5 gives NormalMode and 0.2 gives PowerDownMode. The node's mode changes before the
        /// success box appears, but the label and buttons change only after it is dismissed.
        /// </summary>
        private void SetRefershRate(double time)
        {
            rrNode.RefreshRateMode = time == 5 ? ZigBeeDemo.Properties.Resources.NormalMode : ZigBeeDemo.Properties.Resources.PowerDownMode;
            MessageBox.Show(ZigBeeDemo.Properties.Resources.RefreshRateSetting_Succeed, ZigBeeDemo.Properties.Resources.Info, MessageBoxButton.OK, MessageBoxImage.Information);
            lblCurrentRefreshRateMode.Content = time == 5 ? ZigBeeDemo.Properties.Resources.NormalMode : ZigBeeDemo.Properties.Resources.PowerDownMode;
            btnFastNormal.FontWeight = time == 5 ? FontWeights.Bold : FontWeights.Normal;
            btnPowerDown.FontWeight = time == 5 ? FontWeights.Normal : FontWeights.Bold;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void btnPowerDown_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            SetRefershRate(0.2);
            // This runs after SetRefershRate returns, so the stored time is set only once the
            // confirmation box has closed.
            rrNode.OriginalRefershRate = 0.2;
            this.Cursor = Cursors.Arrow;
        }

        private void btnFastNormal_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            SetRefershRate(5);
            rrNode.OriginalRefershRate = 5;
            this.Cursor = Cursors.Arrow;
        }
    }
}
