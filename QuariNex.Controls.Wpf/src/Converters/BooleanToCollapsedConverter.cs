/*
 * Maps a boolean to visibility in reverse: true collapses the element, while false, null or any
 * non-boolean value leaves it visible. Conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Converters
{
    public class BooleanToCollapsedConverter : IValueConverter
    {
        #region IValueConverter ¸â¹ö

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Visible;

            // The type check keeps null and other types from being cast, so they fall through to
            // the Visible default.
            if ((value is bool) && ((bool)value))
            {
                result = Visibility.Collapsed;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
