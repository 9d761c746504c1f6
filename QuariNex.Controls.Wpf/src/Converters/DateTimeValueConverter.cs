/*
 * Converts a date to its text in the current culture and back; text that is no date gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf.Converters
{
    public class DateTimeValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime ? ((DateTime)value).ToString(parameter as string ?? "d", culture) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime date;
            return DateTime.TryParse(value as string, culture, DateTimeStyles.None, out date) ? (object)date : null;
        }
    }
}
