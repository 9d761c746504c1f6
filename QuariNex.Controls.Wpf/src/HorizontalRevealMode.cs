/*
 * Horizontal reveal directions, with None as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    public enum HorizontalRevealMode
    {
        None,
        FromLeftToRight,
        FromRightToLeft,
        FromCenterToEdge
    }
}
