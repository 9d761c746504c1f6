/*
 * Names three calendar view levels, with Month as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    public enum CalendarMode
    {
        Month,
        Year,
        Decade
    }
}
