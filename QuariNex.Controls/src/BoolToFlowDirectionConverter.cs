/*
 * Converts a CultureInfo binding value into a WPF FlowDirection. The result is RightToLeft when
 * the culture's TextInfo reports right-to-left text, and LeftToRight otherwise, including for null
 * or for any value that is not a CultureInfo.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace QuariNex.Controls
{
  public class BoolToFlowDirectionConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var flowDirection = System.Windows.FlowDirection.LeftToRight;
      CultureInfo cultureInfo = value as CultureInfo;
      if (cultureInfo != null && cultureInfo.TextInfo.IsRightToLeft)
      {
        flowDirection = System.Windows.FlowDirection.RightToLeft;
      }
      return flowDirection;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
