/*
 * Maps true to Collapsed, and false, null or any non-bool value to Visible. Converting back is not
 * supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QuariNex.Services.Navigator.Wpf.Converters
{
    public class BooleanToCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           var result = Visibility.Visible;
            // Needs a boxed bool; a string such as "True" stays Visible.
            if (value is bool)
            {
                var isCollapsed = (bool)value;
                if (isCollapsed)
                    result = Visibility.Collapsed;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
