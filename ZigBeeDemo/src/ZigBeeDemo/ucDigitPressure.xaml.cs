/*
 * A user control with a string Pressure dependency property, so XAML can bind or style it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZigBeeDemo
{
    /// <summary>
    /// Interaction logic for ucDigitPressure.xaml
    /// </summary>
    public partial class ucDigitPressure : UserControl
    {
        public ucDigitPressure()
        {
            InitializeComponent();

        }
        /// <summary>
        /// The default "88888." applies until a value is set, and the wrapper below only forwards
        /// to SetValue/GetValue.
        /// </summary>
        public static readonly DependencyProperty PressureProperty = DependencyProperty.Register(
            "Pressure",
            typeof(string),
            typeof(ucDigitPressure),
            new PropertyMetadata("88888.")
            );

       
        public string Pressure
        {
            set { this.SetValue(PressureProperty, value); }
            get { return (string)this.GetValue(PressureProperty); }
        }

       
    }
}
