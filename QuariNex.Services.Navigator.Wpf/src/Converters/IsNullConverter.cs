using System;
using System.Windows.Data;

using QuariNex.Services.Navigator.Wpf.Common;

namespace QuariNex.Services.Navigator.Wpf.Converters {
	/// <summary>
	/// Converts a null reference to false and a non-null reference to
	/// true.
	/// </summary>
	public class IsNullConverter : IValueConverter {
		/// <summary>
		/// Called when the view is requesting data.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return (value != null);
		}

		/// <summary>
		/// Called when the view is pushing data back to the view model. This
		/// is not supported.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new InvalidOperationException("IsNullConverter can only be used OneWay.");
		}
	}
}
