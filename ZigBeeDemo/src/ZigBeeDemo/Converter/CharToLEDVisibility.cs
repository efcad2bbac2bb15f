/*
 * Converter that returns the one character shown at a digit position of the value's text. The
 * parameter counts the position from the right, with dots removed. A null value, a non-integer or
 * negative parameter, or a position past the end gives a space.
 */
namespace ZigBeeDemo.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;

    public class CharToLEDVisibility:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return " ";
            string param = System.Convert.ToString(parameter);

            int paramIndex = 0;
            if (!int.TryParse(param, out paramIndex)) return " ";
            if (paramIndex < 0) return " ";

            string content = value.ToString().Replace(".", string.Empty);
            if (content.Length > 0)
            {
                // Six characters with a leading zero drop it: "0123.45" becomes "012345" then
                // "12345", so parameter 0 gives "5" and 5 gives a space; "-0123.4" becomes
                // "-1234".
                if (content.Length == 6 && content[0] == '-' && content[1] == '0')
                {
                    content = content.Remove(1, 1);
                }
                else if (content.Length == 6 && content[0] == '0')
                {
                    content = content.Remove(0, 1);
                }
            }
            if (paramIndex >= content.Length) return " ";
            return content[content.Length - paramIndex - 1].ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
