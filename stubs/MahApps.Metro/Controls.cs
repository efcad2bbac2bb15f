// Stand-in for MahApps.Metro (MahApps.Metro.Controls: ToggleSwitch, NumericUpDown, MetroProgressBar), not served
// by a package registry here: plain WPF controls with the members 014 uses (IsChecked/Click, Minimum/Value, IsIndeterminate).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MahApps.Metro.Controls
{
    /// <summary>An on/off switch: a ToggleButton (IsChecked, Click).</summary>
    public class ToggleSwitch : ToggleButton
    {
    }

    /// <summary>A number box with a lower limit; Value is kept at or above Minimum.</summary>
    public class NumericUpDown : TextBox
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(double.MinValue));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(NumericUpDown), new PropertyMetadata(null, OnValueChanged, CoerceValue));

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            NumericUpDown n = (NumericUpDown)d;
            double? v = (double?)value;
            return v.HasValue && v.Value < n.Minimum ? n.Minimum : v;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown n = (NumericUpDown)d;
            string text = e.NewValue == null ? string.Empty : e.NewValue.ToString();
            if (n.Text != text) n.Text = text;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            double v;
            if (double.TryParse(Text, out v)) Value = v;
        }
    }

    /// <summary>A progress bar (IsIndeterminate).</summary>
    public class MetroProgressBar : ProgressBar
    {
    }
}
