/*
 * Dialog for entering a custom pressure unit as a coefficient relative to a chosen standard unit.
 * Whenever the unit selection changes, the text box value is converted, using currentUnitIndex to
 * remember the previous unit. OK turns the entered value into the Coefficient string, which the
 * caller reads after DialogResult is true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace ZigBeeDemo
{
    /// <summary>
    /// UCCustomUnit.xaml 的交互逻辑
    /// </summary>
    public partial class CustomUnit : Window
    {
        private string _coefficient;
        public string Coefficient
        {
            get { return _coefficient; }
            set { _coefficient = value; }
        }

        private int currentUnitIndex = 0;
        /// <summary>
        /// unitList and coefficientList are parallel by index. Each coefficient is how many of that
        /// unit equal 1 kPa; for example, 1 kPa is 0.01 bar.
        /// </summary>
        private List<string> unitList = new List<string>
        {
            "kPa","MPa","psi","bar","mbar","inHg","mmHg","inH2O","kgf/cm2"
        };
        private List<double> coefficientList = new List<double>
        {
            1,0.001,0.1450377,0.01,10,0.2952998,7.500615758,4.01463,0.010197
        };

        public CustomUnit()
        {
            InitializeComponent();
        }

        public CustomUnit(string coefficient)
        {
            InitializeComponent();

            this.cboUnits.ItemsSource = unitList;
            this.cboUnits.SelectedIndex = 0;

            this.Coefficient = coefficient;
            this.txtCoefficient.Text = this.Coefficient;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            double coefficient = 0;
            if (Double.TryParse(this.txtCoefficient.Text, out coefficient)
                && this.cboUnits.SelectedIndex != -1 && coefficient!=0)
            {
                // Stores the selected unit's coefficient divided by the entered value. For
                // example, 0.02 with bar selected gives 1 / (0.02 / 0.01) = 0.5. Zero and text
                // that does not parse are rejected with an error box, and the dialog stays open.
                this.Coefficient = (1 / (coefficient / this.coefficientList[this.cboUnits.SelectedIndex])).ToString();
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show(Properties.Resources.CustomUnit_Invalid, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void cboUnits_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (String.IsNullOrEmpty(this.txtCoefficient.Text))
            {
                this.txtCoefficient.Text = string.Empty;
            }
            else
            {
                double coefficient = 0;
                if (Double.TryParse(this.txtCoefficient.Text,out coefficient))
                {
                    // Rescales the text from the previous unit to the new one. For example, 2 in
                    // kPa switched to bar becomes 2 / 1 * 0.01 = 0.02. Text that does not parse is
                    // left as it is.
                    this.txtCoefficient.Text = (coefficient / this.coefficientList[this.currentUnitIndex] *this.coefficientList[this.cboUnits.SelectedIndex]).ToString();
                }
            }
            this.currentUnitIndex = this.cboUnits.SelectedIndex;
        }
    }
}
