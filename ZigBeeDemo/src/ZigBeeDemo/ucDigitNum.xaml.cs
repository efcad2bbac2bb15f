/*
 * Shows one character in seven-segment style by switching the visibility of named elements in its
 * layout. Each segment is a group of three elements. A dictionary filled when the control
 * initialises maps each supported character to the elements it lights. Setting Number runs the
 * change callback, which passes the first character of the new and old values to UpdateUI.
 * UpdateUI makes every child of layoutroot in that character's set visible and hides all other
 * children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ZigBeeDemo
{
    /// <summary>
    /// ucDigitNum.xaml 的交互逻辑
    /// </summary>
    public partial class ucDigitNum : UserControl
    {
        /// <summary>
        /// Keys are ' ', '-' and '0' to '9'; ' ' maps to an empty array and serves as the
        /// all-hidden fallback.
        /// </summary>
        private Dictionary<char, UIElement[]> numUIs = new Dictionary<char, UIElement[]>();

        /// <summary>
        /// Defaults to "8", so the callback runs only when a different value is set.
        /// </summary>
        public static readonly DependencyProperty NumberProperty =
            DependencyProperty.Register("Number",
            typeof(string), typeof(ucDigitNum), new PropertyMetadata("8", NumberPropertyChanged));
        public ucDigitNum()
        {
            InitializeComponent();
        }

        private static void NumberPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string newValue = Convert.ToString(e.NewValue);
            string oldValue = Convert.ToString(e.OldValue);
            // A null or empty old or new value ends here without touching the display. Only the
            // first character counts, so "12" shows 1.
            if (string.IsNullOrEmpty(newValue) || string.IsNullOrEmpty(oldValue))
                return;
            ((ucDigitNum)d).UpdateUI(newValue[0], oldValue[0]);
        }

        public string Number
        {
            get { return (string)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        private void UpdateUI(char newValue,char oldValue)
        {
            // An unchanged first character leaves the display alone; for example "35" changing to
            // "37" does nothing.
            if (newValue == oldValue) return;
            if (numUIs.ContainsKey(newValue))
            {
                foreach (var item in layoutroot.Children)
                {
                    if (numUIs[newValue].Contains(item))//新值包含的UI全部显示
                        ((UIElement)item).Visibility = Visibility.Visible;
                    else//隐藏，其他UI    
                        ((UIElement)item).Visibility = Visibility.Hidden;
                }
            }
            else//如果不在字典中，全部隐藏
            {
                // Characters outside the dictionary, such as '.', hide every element through the
                // empty ' ' entry.
                foreach (var item in layoutroot.Children)
                {
                    if (numUIs[' '].Contains(item))
                        ((UIElement)item).Visibility = Visibility.Visible;
                    else
                        ((UIElement)item).Visibility = Visibility.Hidden;
                }
            }         
        }

        private void userControl_Initialized(object sender, EventArgs e)
        {
            // Dictionary.Add throws on a repeated key, so this handler must run only once per
            // control.
            numUIs.Add(' ', new UIElement[0]);
            // '-' lights only the M group.
            numUIs.Add('-', new UIElement[] { M, M_L_C, M_R_C});

            numUIs.Add('0', new UIElement[]{ L_T, L_T_C, L_T_C1, 
                                             L_B, L_B_C, L_B_C1, 
                                             T, T_L_C, T_R_C,
                                             R_T, R_T_C, R_T_C1,
                                             R_B, R_B_C, R_B_C1,
                                             B, B_L_C, B_R_C});
            // '1' lights just the R_T and R_B groups, six elements in all.
            numUIs.Add('1', new UIElement[] {R_T, R_T_C, R_T_C1,
                                             R_B, R_B_C, R_B_C1});
            numUIs.Add('2', new UIElement[] { L_B, L_B_C, L_B_C1,
                                              T, T_L_C, T_R_C,
                                              R_T, R_T_C, R_T_C1,
                                              B, B_L_C, B_R_C,
                                              M, M_L_C, M_R_C});
            numUIs.Add('3', new UIElement[] {T, T_L_C, T_R_C,
                                             R_T, R_T_C, R_T_C1,
                                             R_B, R_B_C, R_B_C1,
                                             B, B_L_C, B_R_C,
                                             M, M_L_C, M_R_C});
            numUIs.Add('4', new UIElement[] {L_T, L_T_C, L_T_C1,
                                             R_T, R_T_C, R_T_C1,
                                             R_B, R_B_C, R_B_C1,
                                             M, M_L_C, M_R_C});
            numUIs.Add('5', new UIElement[] { L_T, L_T_C, L_T_C1,
                                              T, T_L_C, T_R_C,
                                              R_B, R_B_C, R_B_C1,
                                              B, B_L_C, B_R_C,
                                              M, M_L_C, M_R_C});
            numUIs.Add('6', new UIElement[] {L_T, L_T_C, L_T_C1,
                                             L_B, L_B_C, L_B_C1,
                                             T, T_L_C, T_R_C,
                                             R_B, R_B_C, R_B_C1,
                                             B, B_L_C, B_R_C,
                                             M, M_L_C, M_R_C});
            numUIs.Add('7', new UIElement[] {T, T_L_C, T_R_C,
                                             R_T, R_T_C, R_T_C1,
                                             R_B, R_B_C, R_B_C1});
            // '8' lists all seven groups, 21 elements.
            numUIs.Add('8', new UIElement[] { L_T, L_T_C, L_T_C1,
                                              L_B, L_B_C, L_B_C1,
                                              T, T_L_C, T_R_C,
                                              R_T, R_T_C, R_T_C1,
                                              R_B, R_B_C, R_B_C1,
                                              B, B_L_C, B_R_C,
                                              M, M_L_C, M_R_C });
            numUIs.Add('9', new UIElement[] {L_T, L_T_C, L_T_C1,
                                              T, T_L_C, T_R_C,
                                              R_T, R_T_C, R_T_C1,
                                              R_B, R_B_C, R_B_C1,
                                              B, B_L_C, B_R_C,
                                              M, M_L_C, M_R_C });
        }
    }
}
