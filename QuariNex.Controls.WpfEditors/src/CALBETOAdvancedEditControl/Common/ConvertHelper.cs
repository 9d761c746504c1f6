/*
 * Static helpers that turn brushes, font styles, font weights and byte arrays into strings and
 * back, so settings can be kept as text and read again.
 */
namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Common
{
    #region using

    using System;
    using System.Windows;
    using System.Windows.Media;
    #endregion

    public class ConvertHelper
    {
        #region string,byte[] to bytes,string

        public static Brush ConvertString2Brush(string value)
        {
            // ColorConverter parses the text, e.g. "Red" or "#FF0000FF", and the result is wrapped
            // in a new SolidColorBrush; text it cannot parse throws to the caller.
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
        }

        public static string ConvertBrush2String(Brush value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // A SolidColorBrush prints as its colour in #AARRGGBB form, which ConvertString2Brush
            // can read back.
            return value.ToString();
        }

        public static FontStyle ConvertString2FontStyle(string value)
        {
            return (FontStyle)new FontStyleConverter().ConvertFromString(value);
        }

        public static FontWeight ConvertString2FontWeight(string value)
        {
            return (FontWeight)new FontWeightConverter().ConvertFromString(value);
        }

        public static string ConvertBytes2String(byte[] value)
        {
            try
            {
                if (value == null)
                {
                    return string.Empty;
                }

                // Bytes are stored as Base64 text, so every three bytes become four characters.
                return Convert.ToBase64String(value);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static Byte[] ConvertString2Bytes(string value)
        {
            try
            {
                // Malformed or null input is caught and yields null rather than an exception, so
                // callers must check the result for null.
                return Convert.FromBase64String(value);
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
