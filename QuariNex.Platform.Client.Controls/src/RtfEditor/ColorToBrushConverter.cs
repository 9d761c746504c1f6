/*
 * Binding converter between a Color and a SolidColorBrush: Convert wraps the color in a new brush
 * on every call, and ConvertBack reads the brush's Color back out.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
	/// <summary>
	/// 颜色转换成笔刷
	/// </summary>
	[ValueConversion(typeof(double), typeof(byte))]
	public class ColorToBrushConverter : IValueConverter
	{
		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="typeTarget">The type of the binding target property.</param>
		/// <param name="param">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
		public object Convert(object value, Type typeTarget, object param, System.Globalization.CultureInfo culture)
		{
			// The value must be a boxed Color: null throws a NullReferenceException on unboxing
			// and any other type throws an InvalidCastException; typeTarget, param and culture are
			// ignored.
			return new SolidColorBrush((Color)value);
		}

		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="typeTarget">The type to convert to.</param>
		/// <param name="param">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
		public object ConvertBack(object value, Type typeTarget, object param, System.Globalization.CultureInfo culture)
		{
			// Only a SolidColorBrush converts back; any other brush throws an InvalidCastException
			// and null throws a NullReferenceException.
			return ((SolidColorBrush)value).Color;
		}
	}
}
