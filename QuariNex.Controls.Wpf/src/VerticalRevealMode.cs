/*
 * Vertical reveal directions, with None as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    public enum VerticalRevealMode
    {
        None,
        FromTopToBottom,
        FromBottomToTop,        
        FromCenterToEdge
    }
}
