/*
 * Binding converter that shows an element when the bound value is false and collapses it when the
 * value is true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;


namespace QuariNex.Controls.Wpf.Converters
{
    public class False2VisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through as null; any value that isn't a bool throws ArgumentException.
            if (value == null)
                return null;
            if (value is bool)
            {
                if ((bool)value)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// Converting back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
