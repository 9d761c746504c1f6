/*
 * Maps an ELinkState to a bool for a binding: eInitial gives false, any other state gives true,
 * null gives null.
 */
using System;
using System.Windows.Data;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuariNex.Controls.Wpf.Converters
{
	public class AssignEnableConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			if ( value == null )
				return null;

			if ( value is ELinkState )
			{
				if ( (ELinkState)value == ELinkState.eInitial )
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			// Any value other than null or an ELinkState throws ArgumentException.
			throw new ArgumentException();
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// One-way only: converting back always yields null.
			return null;
		}

		#endregion
	}
}
