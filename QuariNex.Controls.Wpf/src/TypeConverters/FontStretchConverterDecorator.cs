/*
 * Supplies the fixed list of named font stretch values that this type converter reports as its
 * standard values, and hands a FontStretchConverter to the base decorator.
 */
using System.Windows;
using System.ComponentModel;

namespace QuariNex.Controls.Wpf.TypeConverters
{
    public sealed class FontStretchConverterDecorator : FontConverterDecorator
    {
        public FontStretchConverterDecorator()
            : base(new FontStretchConverter())
        {
        }

        /// <summary>
        /// Returns the nine predefined stretches in alphabetical order of name, not in order of
        /// width, as a new collection on each call.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(
                new FontStretch[]
			    {
                    FontStretches.Condensed,
                    FontStretches.Expanded,
                    FontStretches.ExtraCondensed,
                    FontStretches.ExtraExpanded,
                    FontStretches.Normal,
                    FontStretches.SemiCondensed,
                    FontStretches.SemiExpanded,
                    FontStretches.UltraCondensed,
                    FontStretches.UltraExpanded
			    }
                );
        }
    }
}
