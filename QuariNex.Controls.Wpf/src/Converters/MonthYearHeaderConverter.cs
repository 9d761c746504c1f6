/*
 * Formats a DateTime as a month-and-year header using the culture's YearMonthPattern, and shows
 * non-dates as an empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace QuariNex.Controls.Wpf.Converters
{
	public sealed class MonthYearHeaderConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			if ( value is DateTime )
			{
				// Falls back to the current culture when the binding supplies none.
				if ( culture == null )
					culture = CultureInfo.CurrentCulture;

				if ( culture.DateTimeFormat != null )
					return ( (DateTime)value ).ToString( culture.DateTimeFormat.YearMonthPattern, culture.DateTimeFormat );
			}
			return string.Empty;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// One-way only: converting back always yields null.
			return null;
		}

		#endregion
	}
}
