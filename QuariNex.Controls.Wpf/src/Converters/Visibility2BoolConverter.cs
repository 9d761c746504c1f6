/*
 * Turns a bool into a Visibility for one-way bindings. True gives Visible, and false gives Hidden,
 * which keeps the element's layout space. Null stays null, and any other type throws
 * ArgumentException. ConvertBack always throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf.Converters
{
    public class Visibility2BoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            else if (value is bool)
            {
                if ((bool)value)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
            else throw new ArgumentException();
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
