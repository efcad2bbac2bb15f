/*
 * Converter that shows a decimal-point segment when the character at the parameter's position,
 * counted from the right of the value's text, is a dot. Null values, bad or negative parameters
 * and positions past the end give Hidden.
 */
namespace ZigBeeDemo.Converter
{
    using System;
    using System.Windows.Data;
    using System.Windows;

    public class DotToLEDVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return Visibility.Hidden;
            string param = System.Convert.ToString(parameter);

            int paramIndex = 0;
            if (!int.TryParse(param, out paramIndex)) return Visibility.Hidden;
            if (paramIndex < 0) return Visibility.Hidden;

            string content = value.ToString();
            if (paramIndex >= content.Length) return Visibility.Hidden;

            // Dots count as positions here: for "12.34", parameter 2 reads content[5 - 2 - 1],
            // which is '.', so the result is Visible.
            return content[content.Length - paramIndex - 1] == '.' ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
