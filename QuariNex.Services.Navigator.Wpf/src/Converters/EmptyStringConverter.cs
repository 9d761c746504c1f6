/*
 * Turns a bound value into true when it is null or its string form is empty, otherwise false.
 * ConvertBack returns the value's string form.
 */
using System;
using System.Windows.Data;


namespace QuariNex.Services.Navigator.Wpf.Converters
{
    public class EmptyStringConverter : IValueConverter
    {
        /// <summary>
        /// Example: null gives true and "" gives true, but " " gives false because whitespace is
        /// not trimmed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (string.IsNullOrEmpty(value.ToString()))
                {
                    return true;
                }
                return false;
            }
            return true;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }

        
    }
}
