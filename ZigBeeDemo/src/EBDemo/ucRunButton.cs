using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EBDemo
{
    /// <summary>
    /// The start/stop button of the main window: a triangle while idle (a press starts the search), a
    /// square while running (IsStop true: a press stops it). The window handles MouseDown.
    /// </summary>
    public class ucRunButton : UserControl
    {
        public static readonly DependencyProperty IsStopProperty = DependencyProperty.Register(
            "IsStop", typeof(bool), typeof(ucRunButton), new PropertyMetadata(false, IsStopChanged));

        private readonly Path _icon = new Path();

        public ucRunButton()
        {
            this.Background = Brushes.Transparent;
            _icon.Stretch = Stretch.Uniform;
            _icon.Margin = new Thickness(6);
            _icon.Fill = Brushes.ForestGreen;
            this.Content = _icon;
            ShowState();
        }

        public bool IsStop
        {
            get { return (bool)GetValue(IsStopProperty); }
            set { SetValue(IsStopProperty, value); }
        }

        private static void IsStopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ucRunButton)d).ShowState();
        }

        private void ShowState()
        {
            _icon.Data = Geometry.Parse(this.IsStop ? "M0,0 L10,0 L10,10 L0,10 Z" : "M0,0 L10,5 L0,10 Z");
            _icon.Fill = this.IsStop ? Brushes.Firebrick : Brushes.ForestGreen;
        }
    }
}
