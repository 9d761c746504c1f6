/*
 * Value converter that negates a boolean for one-way bindings; converting back always throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Converters
{
    /// <summary>
    /// The attribute only declares the bool-to-bool types for tools; it does not enforce them.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter 成员
        /// <summary>
        /// 逻辑取反转换
        /// </summary>
        /// <param name="value">需要取反的布尔值</param>
        /// <returns>取反后的布尔值</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The target type must be exactly bool, so a nullable bool target also throws; a null
            // or non-bool value fails at the unboxing cast.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");
            return !(bool)value;
        }
        /// <summary>
        /// 不支持逆转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        } 
        #endregion
    }
}
