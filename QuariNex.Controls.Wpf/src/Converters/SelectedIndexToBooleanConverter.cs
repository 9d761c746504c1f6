/*
 * Reports whether a selected index denotes a selection: any value other than -1, WPF's
 * no-selection index, gives true, and anything else gives false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Converters
{
    public class SelectedIndexToBooleanConverter : IValueConverter
    {
        #region IValueConverter ÀÇ ¸â¹ö

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((Int32)value != -1)
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way only, so bindings using this converter must not write back.
            throw new NotImplementedException();
        }

        #endregion
    }
}
