/*
 * Maps a missing int to -1 for display and maps -1 back to null, so a bound control can show a
 * nullable value with a sentinel.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace QuariNex.Controls.Wpf.Converters
{
  [ValueConversion(typeof(Nullable<int>), typeof(int))]
  public class NullableIntToNegativeOneConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value != null)
      {
        return value;
      }
      return -1;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return null;
      }
      int tmp;
      // Parsing uses the value's text, so both the int -1 and the string "-1" become null. Any
      // other value, including unparsable text such as "abc", passes back unchanged.
      if (int.TryParse(value.ToString(), out tmp))
      {
        if (tmp != -1)
        {
          return value;
        }
        else
        {
          return null;
        }
      }
      return value;
    }
    #endregion
  }
}
