/*
 * A two-way binding converter that lets a text box show and enter null. A null source value is
 * shown as the text {x:Null}. On the way back, that text or an empty string becomes null, and any
 * other value passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf.Converters
{
  /// <summary>
  /// Represents a converter that converts <c>null</c> to the special text "<i>{x:Null}</i>"
  /// and backwards.<br/>
  /// This allows editing <c>null</c> and empty strings in WPF text boxes.
  /// </summary>
  public class NullOrEmptyStringConverter : IValueConverter
  {
    #region Constants

    private const string NullString = "{x:Null}";

    #endregion

    #region IValueConverter Members

    /// <summary>
    /// Converts <c>null</c> to "<i>{x:Null}</i>".
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
        return NullString;
      else
        return value;
    }

    /// <summary>
    /// Converts "<i>{x:Null}</i>" and empty strings to <c>null</c>.<br/>
    /// Any other value is returned as is.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
        return null;

      // Values that are not strings are compared by their ToString text, but the original object
      // is returned, not that text. For example, "abc" stays "abc" and "" becomes null.
      String sValue = value.ToString();

      if (String.IsNullOrEmpty(sValue) || (sValue == NullString))
        return null;

      return value;
    }

    #endregion
  }
}
