/*
 * Labels the kinds of part found in a date-time string, with Separator and Unknown covering
 * everything else.
 */
namespace QuariNex.Controls.Wpf
{
    public enum EDateTimeStringType
    {
        Year,
        Month,
        Day,
        Hour12,
        Hour24,
        Minute,
        Second,
        AM,
        PM,
        Separator,
        Unknown,
        NotAWholePart
    }
}
