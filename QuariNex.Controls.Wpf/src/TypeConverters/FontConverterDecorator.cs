/*
 * Type converter that hands every conversion to a wrapped font converter and offers an exclusive
 * list of standard values; subclasses give the list.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace QuariNex.Controls.Wpf.TypeConverters
{
    public abstract class FontConverterDecorator : TypeConverter
    {
        private readonly TypeConverter _converter;

        protected FontConverterDecorator(TypeConverter converter)
        {
            _converter = converter;
        }

        /// <summary>
        /// These four conversion overrides pass context and culture through unchanged, so parsing
        /// and formatting behave exactly like the wrapped converter's.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return _converter.CanConvertFrom(context, sourceType); }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { return _converter.CanConvertTo(context, destinationType); }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return _converter.ConvertFrom(context, culture, value); }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) { return _converter.ConvertTo(context, culture, value, destinationType); }
        /// <summary>
        /// Supported and exclusive are always true, so a property grid offers a closed drop-down
        /// list rather than free text; GetStandardValues is not overridden here, which leaves the
        /// list itself to subclasses.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
    }
}
