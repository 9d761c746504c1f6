/*
 * Converts enum values to their names and back; parsing never throws and falls back to default(T).
 */
using System;

namespace QuariNex.Controls.Wpf
{

    /// <summary>
    /// conversion of type T to string
    /// </summary>
    public static class Enum2StringConverter
    {
        /// <summary>
        /// convert T to it's name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string Convert<T>(T enumValue)
        {
            // For an enum this is its name, such as Red, or the comma-joined names for a flag
            // combination.
            return enumValue.ToString();
        }

        /// <summary>
        /// convert it's name to T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static T ConvertBack<T>(string strValue)
        {
            // The fallback is default(T), the zero value of the enum, returned for null, empty or
            // unparsable text. Parsing is case-sensitive, so red does not match Red.
            T type = default(T);
            if (!string.IsNullOrEmpty(strValue))
            {
                try
                {
                    type = (T)Enum.Parse(typeof(T), strValue);
                }
                catch (Exception)
                {
                }
            }
            return type;
        }
    }
}
