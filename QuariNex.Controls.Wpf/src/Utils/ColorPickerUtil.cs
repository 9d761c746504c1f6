/*
 * Converts between colours and their "#AARRGGBB" text.
 */
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public static class ColorPickerUtil
    {
        /// <summary>Parses "#AARRGGBB", "AARRGGBB", "#RRGGBB" or a colour name; throws when it cannot.</summary>
        public static Color ColorFromString(string text)
        {
            text = text.Trim();
            if (!text.StartsWith("#") && System.Text.RegularExpressions.Regex.IsMatch(text, "^[0-9A-Fa-f]{6}([0-9A-Fa-f]{2})?$"))
                text = "#" + text;
            return (Color)ColorConverter.ConvertFromString(text);
        }

        public static string StringFromColor(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }
    }
}
