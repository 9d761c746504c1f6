/*
 * Text checks used by the input controls.
 */
using System.Globalization;

namespace QuariNex.Controls.Wpf
{
    public static class TextUtil
    {
        /// <summary>True when the text is a number in the current culture.</summary>
        public static bool IsNumeric(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value);
        }
    }
}
