using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl
{
    /// <summary>
    /// this class is used to converter between the menuitem visibility and 
    /// bool value
    /// </summary>
    public class MenuItemVisibilityConverter: IValueConverter
    {
        /// <summary>
        /// Convert the bool value to a <see cref="Visibility"/> value
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// The function prevents from converting back the visibility value to a bool
        /// which won't be valid!
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
