/*
 * One-way binding converter from a link state to visibility. Null gives null, eConnected gives
 * Collapsed, and any other ELinkState gives Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
namespace QuariNex.Controls.Wpf.Converters
{
	public class LinkState2visibilityConverter : IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            if (value == null){
                return null;
            }

			if (value is ELinkState)
			{
                if ((ELinkState)value == ELinkState.eConnected)
				{
					return Visibility.Collapsed;
				}
				return Visibility.Visible; 
				
			}
			// Any value that is not an ELinkState is rejected with an exception.
			throw new ArgumentException();
		}

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
		{
            // Converting back always yields null.
            return null;
		}
	}
}
