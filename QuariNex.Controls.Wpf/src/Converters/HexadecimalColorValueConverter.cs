/*
 * Converts between Color values and their hexadecimal string form through ColorPickerUtil, padding
 * short strings before parsing and handing back the input whenever it cannot be read.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Converters
{
    /// <summary>
    /// 十六进制颜色转换类
    /// </summary>
    public class HexadecimalColorValueConverter : IValueConverter
    {
        /// <summary>
        /// 颜色值转换为十六进制字符串资源
        /// </summary>
        /// <param name="value">颜色值</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>十六进制字符串</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a Color passes through unchanged.
            if (value is Color)
                return ColorPickerUtil.StringFromColor((Color)value);

            return value;
        }
        /// <summary>
        /// 十六进制的字符串资源转换为颜色值
        /// </summary>
        /// <param name="value">十六进制字符串</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>颜色值，转换失败时返回原值</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string value throws here at the cast; null passes the cast and is returned by
            // the next check.
            string s = (string)value;

            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(s.Trim()))
                return value;

            s = s.Trim();

            // Short entries are padded on the right to eight digits: "#12" becomes "#12000000". A
            // lone "#", or a single "F" with or without "#", becomes "FF000000" without a leading
            // "#".
            if (s == "#" || s.TrimStart('#').ToUpper() == "F")
            {
                s = "FF000000";
            }
            else if (s.TrimStart('#').Length < 8)
            {
                s = s + "00000000".Substring(0, 8 - s.TrimStart('#').Length);
            }

            try
            {
                return ColorPickerUtil.ColorFromString(s);
            }
            catch
            {
                return value;
            }
        }
    }
}
