/*
 * Code-behind for the control that draws the computer node; it only loads its XAML.
 */
using System.Windows.Controls;

namespace ZigBeeDemo
{
    /// <summary>
    /// ucComputer.xaml 的交互逻辑
    /// </summary>
    public partial class ucComputer : UserControl
    {
        public ucComputer()
        {
            InitializeComponent();
        }
    }
}
