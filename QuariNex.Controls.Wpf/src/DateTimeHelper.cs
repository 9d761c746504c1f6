/*
 * Date format of the current UI culture (the Gregorian one when the culture uses another calendar).
 */
using System.Globalization;

namespace QuariNex.Controls.Wpf
{
    internal static class DateTimeHelper
    {
        public static DateTimeFormatInfo GetCurrentDateFormat()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // A culture that already uses the Gregorian calendar is used as it is.
            if (culture.Calendar is GregorianCalendar)
                return culture.DateTimeFormat;
            foreach (Calendar calendar in culture.OptionalCalendars)
            {
                if (calendar is GregorianCalendar)
                {
                    // A fresh CultureInfo has a writable format, so setting its Calendar leaves
                    // the current culture untouched.
                    DateTimeFormatInfo format = new CultureInfo(culture.Name).DateTimeFormat;
                    format.Calendar = calendar;
                    return format;
                }
            }
            // If no Gregorian calendar is offered at all, the invariant culture's format is used.
            return CultureInfo.InvariantCulture.DateTimeFormat;
        }
    }
}
