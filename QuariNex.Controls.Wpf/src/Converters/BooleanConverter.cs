/*
 * Converts a Boolean to one of two values of T and back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf.Converters
{
    public class BooleanConverter<T> : IValueConverter
    {
        public BooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        public T True { get; set; }
        public T False { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything but a boxed true converts to False, including null, false or a non-Boolean.
            return value is bool && (bool)value ? True : False;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a T equal to True converts back to true; null, False or a value of another type
            // gives false.
            return value is T && EqualityComparer<T>.Default.Equals((T)value, True);
        }
    }
}
