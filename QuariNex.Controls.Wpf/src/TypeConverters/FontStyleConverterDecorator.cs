/*
 * Wraps the standard FontStyleConverter and limits its list of offered values to Italic, Normal
 * and Oblique.
 */
using System.ComponentModel;
using System.Windows;

namespace QuariNex.Controls.Wpf.TypeConverters
{
	public sealed class FontStyleConverterDecorator : FontConverterDecorator
	{
		public FontStyleConverterDecorator()
			: base( new FontStyleConverter() )
		{
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
		{
			// The order of this array is the order in which the values are offered.
			return new TypeConverter.StandardValuesCollection( new FontStyle[]
			{
				FontStyles.Italic, 
				FontStyles.Normal, 
				FontStyles.Oblique
			}
			);
		}
	}
}
