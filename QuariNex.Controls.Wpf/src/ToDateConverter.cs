/*
 * Moves the date part of a DateTime through a binding while keeping the time held by the
 * CALBETODatePicker given as the converter parameter: Convert passes DateTime values through, and
 * ConvertBack merges the new day with that time.
 */
using System;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf
{
    internal class ToDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime? date = value as DateTime?;
            if (date != null)
            {
                return date;
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime? date = value as DateTime?;
            CALBETODatePicker picker = parameter as CALBETODatePicker;
            if (date != null && picker != null)
            {
                // With no picker value this stays MinValue, so the result falls at midnight;
                // milliseconds are always dropped.
                DateTime time = DateTime.MinValue;
                if (picker.Value != null)
                {
                    time = picker.Value.Value;
                }
                DateTime dt = date.Value;
                return new DateTime(dt.Year, date.Value.Month, date.Value.Day, time.Hour, time.Minute, time.Second);
            }
            return null;
        }
    }
}
