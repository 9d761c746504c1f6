/*
 * Two schema display modes, with Inclusive as the zero default.
 */
namespace QuariNex.Controls.Wpf
{
    public enum DisplaySchemaModes
    {
        Inclusive,
        Exclusive,
    }
}
