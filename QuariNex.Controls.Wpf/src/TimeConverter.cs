/*
 * Edits the time of day of a DateTime as a TimeSpan: Convert cuts the hours, minutes and seconds
 * out of the value, and ConvertBack writes a span back onto the date of the CALBETODatePicker
 * passed as parameter.
 */
using System;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf
{
    internal class TimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime? date = value as DateTime?;
            if (date != null)
            {
                DateTime dt = date.Value;
                return new TimeSpan(dt.Hour, dt.Minute, dt.Second);
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TimeSpan? span = value as TimeSpan?;
            CALBETODatePicker picker = parameter as CALBETODatePicker;
            if (picker != null)
            {
                if (picker.Value != null && span != null)
                {
                    DateTime dt = picker.Value.Value;
                    // Only the Hours, Minutes and Seconds parts are read, so a span's days and
                    // milliseconds are dropped; 1.02:30:00 gives 02:30:00.
                    return new DateTime(dt.Year, dt.Month, dt.Day, span.Value.Hours, span.Value.Minutes, span.Value.Seconds);
                }
                else if (picker.Value != null && span == null)
                {
                    DateTime dt = picker.Value.Value;
                    // A cleared time keeps the picker's day at midnight.
                    return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
                }
                return null;

            }
            return null;
        }
    }
}
