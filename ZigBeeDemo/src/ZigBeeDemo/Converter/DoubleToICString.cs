/*
 * Converter whose Convert ignores its inputs and returns an empty string, and whose ConvertBack
 * returns null.
 */
namespace ZigBeeDemo.Converter
{
    using System;
    using System.Windows.Data;

    public class DoubleToICString:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
