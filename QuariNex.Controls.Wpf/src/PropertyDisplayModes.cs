/*
 * Three property display choices, with All as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    public enum PropertyDisplayModes
    {
        All,
        Dependency,
        Native
    }
}
