/*
 * Passes values through unchanged in both directions, for bindings that need a converter object
 * but no actual conversion.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace QuariNex.Controls.Wpf.Converters
{
  public class EmptyValueConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value;
    }
    #endregion
  }
}
