/*
 * Turns a bound value into display text and prefers the Description attribute on an enum member.
 * For an enum, it looks up the field named by the value's ToString and reads that field's
 * DescriptionAttribute. Other values use ToString, and null shows as "(null)". Conversion back is
 * not supported.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Converters
{
    /// <summary>
    /// A value converter that takes a value and converts the description any value passed to it. 
    /// </summary>    
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumValueConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Enum)
            {
                // Enum members are fields of the enum type, so the member's name finds the
                // member's own attributes.
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi == null)
                    return value.ToString();
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                // An empty description counts as none. Example: a member Red marked
                // Description("Bright red") displays "Bright red", while an unmarked member Green
                // displays "Green".
                if (attributes.Length > 0 && !string.IsNullOrEmpty(attributes[0].Description))
                    return attributes[0].Description;
                else
                    return value.ToString();
            }
            else
            {
                // Null always lands here, because "is Enum" is false for null.
                if (value == null)
                    return "(null)";
                else
                    return value.ToString();
            }
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display text cannot be mapped back to a value, so bindings must be one-way.
            throw new NotImplementedException();
        }

        #endregion
    }
}
