/*
 * Two icon kinds, with AppIcon as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    public enum IconType
    {
        AppIcon,
        FileAssociatedIcon
    }
}
