using System;
using System.Windows;
using System.Windows.Data;

namespace QuariNex.Controls.Common
{
    /// <summary>
    /// Defines a custom converter for boolean to visibility.
    /// </summary>
    public sealed class BooleanToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The requested type of the value.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool result = false;
            if (value is bool)
            {
                result = (bool)value;
            }
            else if (value is bool?)
            {
                bool? state = (bool?)value;
                result = state.HasValue ? state.Value : false;
            }

            return result ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converts value back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The requested type of the value.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The value converted back.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }

        #endregion
    }
}
